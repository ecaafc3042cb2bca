/*
 * Lets the user edit one ICD heartbeat configuration object: the ICD version and the heartbeat
 * type, plus an encryption flag whose controls are hidden. The host hands the object in through
 * DataObject, and on Load the control fills both combo boxes and selects the entries that match
 * the stored numbers. Changing the version turns the heartbeat-type choice on only for versions
 * 2.2 and 3.1. When the host saves, Saving blocks a second new configuration if one already exists
 * on the server. Otherwise it splits the chosen version into major and minor parts and writes them
 * back to the object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using System.Linq;
using Properties = BRAVEBEX.Enterprise.Client.OTIS.Properties;

namespace BRAVEBEX.Enterprise.Client.TELMERIO
{
    public class OTISICDHeartbeatConfigEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Shared by every instance; each catch block in this control logs through it instead of
        /// rethrowing.
        /// </summary>
        internal static ErrorLogger ErrorHandler = new ErrorLogger(true);
        /// <summary>
        /// The object being edited. InitializeControls and Saving read it without a null check, so
        /// it must be assigned before Load and before the host saves.
        /// </summary>
        private OTISCCUREICDHeartBeatConfig otisccureHeartBeatConfig;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource OTISICDHEartBeatConfigbindingSource;
        private System.Windows.Forms.ToolTip OTISICDHeartBeatConfigtoolTip;
        private System.Windows.Forms.ErrorProvider OTISICDHeartBeaterrorProvider;
        private System.Windows.Forms.HelpProvider OTISICDHeartbeatConfighelpProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label lblICDVersion;
        private System.Windows.Forms.Label lblHeartBeatType;
        private System.Windows.Forms.ComboBox cmbHeartBeatType;
        private System.Windows.Forms.ComboBox cmbICDVersion;
        private System.Windows.Forms.Label lblICDHeartBeatNote;
        private System.Windows.Forms.GroupBox gpBoxEncryption;
        private System.Windows.Forms.CheckBox chkEncryption;

        /// <summary>
        /// Sets the same field as DataObject, but unlike DataObject it does not rebind
        /// OTISICDHEartBeatConfigbindingSource.
        /// </summary>
        public OTISCCUREICDHeartBeatConfig OtisccureHeartBeatConfig
        {
            get
            {
                return this.otisccureHeartBeatConfig;
            }
            set
            {
                this.otisccureHeartBeatConfig = value;
            }
        }
        public OTISICDHeartbeatConfigEditor()
        {
            this.InitializeComponent();
        }

        #region IClientComponentBuilder Members
        public ClientComponentFormBehavior Behavior
        {
            // Builds a new behavior object on each read, so changing the returned instance has no
            // lasting effect.
            get { return new ClientComponentFormBehavior
            { ShowDefaultControls = true, 
              ShowToolBar = true, 
              ShowSaveAndNew = false, 
              PartitionEnabled = false, 
              Sizable = false, 
              ShowCreateCopy = false,
              EnabledCheckBoxEnabled=false }; }
        }

        public System.Windows.Forms.BindingSource ComponentBindingSource
        {
            get { return OTISICDHEartBeatConfigbindingSource; }

        }

        public System.Windows.Forms.ErrorProvider ComponentErrorProvider
        {
            get { return OTISICDHeartBeaterrorProvider; }

        }

        public System.Windows.Forms.HelpProvider ComponentHelpProvider
        {
            get { return OTISICDHeartbeatConfighelpProvider; }

        }

        public System.Windows.Forms.ToolTip ComponentToolTip
        {
            get { return OTISICDHeartBeatConfigtoolTip; }

        }


        public LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceObject DataObject
        {
            get
            {
                return otisccureHeartBeatConfig;
            }
            set
            {
                // The `as` cast yields null for any other object type, while the binding source
                // still receives the original value.
                otisccureHeartBeatConfig = value as OTISCCUREICDHeartBeatConfig;
                OTISICDHEartBeatConfigbindingSource.DataSource = value;
            }
        }

        public string HelpKeyWord
        {
            get { return @"Introduction\ICDVersion.htm"; }
        }

        public string HelpNameSpace
        {
            get { return @"help\TELMERIO.chm"; }
        }

        public void Canceled(object sender, EventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                // The server lookup runs only for new objects, so editing an existing
                // configuration is never blocked by this check.
                if (otisccureHeartBeatConfig.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
                {
                    //Check if HeartBeat Config is already exist. We need to prevent other HeartBeat Config.
                    var icdCongifs = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREICDHeartBeatConfig), null, null) as LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceCollection;
                    if (icdCongifs != null && icdCongifs.Count > 0)
                    {
                        MessageBox.Show(Properties.Resources.ConfigError, Properties.Resources.OTISConfiguration, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Cancelling through the event args stops the host from saving, and the
                        // early return leaves the object's fields unchanged.
                        args.CancelArgs.Cancel = true;
                        return;
                    }
                }
                // Invariant culture guarantees '.' as the separator whatever the user's locale.
                // For example, 3.1 becomes "3.1", which splits into two parts, giving major 3 and
                // minor 1.
                if (((KeyValuePair<int, double>)cmbICDVersion.SelectedItem).Value.ToString(CultureInfo.InvariantCulture).Split('.').Length > 1)
                {
                    otisccureHeartBeatConfig.MajorICDVersion = int.Parse(((KeyValuePair<int, double>)cmbICDVersion.SelectedItem).Value.ToString(CultureInfo.InvariantCulture).Split('.')[0]);
                    otisccureHeartBeatConfig.MinorICDVersion = int.Parse(((KeyValuePair<int, double>)cmbICDVersion.SelectedItem).Value.ToString(CultureInfo.InvariantCulture).Split('.')[1]);
                }
                else
                {
                    // A whole value such as 2 formats as "2" with no separator, so the whole
                    // number becomes the major version and the minor version becomes 0.
                    otisccureHeartBeatConfig.MajorICDVersion = int.Parse(((KeyValuePair<int, double>)cmbICDVersion.SelectedItem).Value.ToString(CultureInfo.InvariantCulture));
                    otisccureHeartBeatConfig.MinorICDVersion = 0;
                }
                // The combo items are KeyValuePair<int, string> entries from the dictionary bound
                // in InitializeControls; the key is the HeartBeatType number.
                HeartBeatType heartbeatType = (HeartBeatType)((KeyValuePair<int, string>)cmbHeartBeatType.SelectedItem).Key;
                otisccureHeartBeatConfig.HeartBeatType = (int)heartbeatType;
                otisccureHeartBeatConfig.Encryption = chkEncryption.Checked;
            }
            catch (Exception ex)
            {
                // An exception is only logged here; the save is not cancelled by this handler.
                String strVal = string.Format(CultureInfo.InvariantCulture, "Exception: OTISICDHeartbeatConfigEditor.Saving().  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(strVal, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Wired to the control's Load event in InitializeComponent.
        /// </summary>
        private void TELMERIODefaultLandingMatrixEditor_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeControls();
            }
            catch (Exception ex)
            {
                String strVal = string.Format(CultureInfo.InvariantCulture, "Exception: OTISICDHeartbeatConfigEditor.TELMERIODefaultLandingMatrixEditor_Load().  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(strVal, EventLogEntryType.Error);
            }
        }

        private void InitializeControls()
        {
            try
            {
                this.gpBoxEncryption.Visible = false;
                this.chkEncryption.Visible = false;
                var form = this.ParentForm;
                if (form != null)
                {
                    // Expects the parent form to hold a control named enabledCheckBox. Without
                    // one, the lookup yields null and the catch below skips the rest of the setup.
                    form.Controls["enabledCheckBox"].Visible = false;
                }
                //Intialize heartbeat type combo box
                Dictionary<int, string> dictHearBeatType = new Dictionary<int, string>
                {
                      {(int) HeartBeatType.Multicast, Properties.Resources.Multicast },
                      {(int) HeartBeatType.Unicast,  Properties.Resources.Unicast  }
                };
                // Display the resource text and use the HeartBeatType number as the value. Binding
                // through a BindingSource makes each item a KeyValuePair, which is why other
                // methods cast SelectedItem.
                this.cmbHeartBeatType.DisplayMember = "Value";
                this.cmbHeartBeatType.ValueMember = "Key";
                // This combo must be filled before the version combo is bound. Binding the version
                // combo selects its first item and raises cmbICDVersion_SelectedIndexChanged,
                // which may set this combo's SelectedIndex to 0.
                this.cmbHeartBeatType.DataSource = new BindingSource(dictHearBeatType, null);

                //Intialize ICD version drop down
                Dictionary<int, double> dictICDVersion = new Dictionary<int, double>()
                {
                      {(int) ICDVersion.ICD_1_D ,1 },
                      {(int) ICDVersion.ICD_2_D,2  },
                      {(int) ICDVersion.ICD_2_2D,2.2 },
                      {(int) ICDVersion.ICD_3_D ,3 },
                      {(int) ICDVersion.ICD_3_1D,3.1  },
                };
                this.cmbICDVersion.DisplayMember = "Value";
                this.cmbICDVersion.ValueMember = "Key";
                this.cmbICDVersion.DataSource = new BindingSource(dictICDVersion, null);

                lblICDVersion.Text = Properties.Resources.ICDVersion;
                lblHeartBeatType.Text = Properties.Resources.HeartBeatType;
                // A major version above 0 marks a stored configuration; a new object keeps the
                // first entries that binding selected.
                if (otisccureHeartBeatConfig.MajorICDVersion > 0)
                {
                    // The stored type minus one is used as the list position, so a stored value of
                    // 1 selects the first entry (Multicast).
                    this.cmbHeartBeatType.SelectedIndex = otisccureHeartBeatConfig.HeartBeatType - 1;
                    double icdSelctedValue = 0;
                    if (otisccureHeartBeatConfig.MinorICDVersion > 0)
                    {
                        // Rebuilds the double from its parts, e.g. major 3 and minor 1 give "3.1",
                        // parsed as 3.1 with invariant culture to match the dictionary value.
                        icdSelctedValue = Convert.ToDouble(otisccureHeartBeatConfig.MajorICDVersion.ToString() + "." + otisccureHeartBeatConfig.MinorICDVersion.ToString(), CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Minor 0 means the major number alone, e.g. 2 becomes 2.0 and matches the
                        // ICD_2_D entry.
                        icdSelctedValue = Convert.ToDouble(otisccureHeartBeatConfig.MajorICDVersion);
                    }
                    // If no entry matches, FirstOrDefault returns a default pair whose key is 0,
                    // giving a position of -1, which clears the selection.
                    int selectedIndex = dictICDVersion.FirstOrDefault(x => x.Value == icdSelctedValue).Key;
                    this.cmbICDVersion.SelectedIndex = selectedIndex - 1;
                }

                lblICDHeartBeatNote.Text = Properties.Resources.ICDHeartBeatNote;
                gpBoxEncryption.Text = Properties.Resources.EncryptText;
                chkEncryption.Text = Properties.Resources.Encryption;
                // Loads the stored flag even though the checkbox is hidden; Saving writes the
                // checkbox state back unchanged.
                chkEncryption.Checked = otisccureHeartBeatConfig.Encryption;
            }
            catch (Exception ex)
            {
                String strVal = string.Format(CultureInfo.InvariantCulture, "Exception: OTISICDHeartbeatConfigEditor.InitializeControls().  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(strVal, EventLogEntryType.Error);
            }
        }

        private void cmbICDVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares exactly against the same literals stored in the version dictionary, so
            // those values match without rounding error.
            if (((KeyValuePair<int, double>)cmbICDVersion.SelectedItem).Value == 2.2 || ((KeyValuePair<int, double>)cmbICDVersion.SelectedItem).Value == 3.1)
            {
                this.cmbHeartBeatType.Enabled = true;
            }
            else
            {
                this.cmbHeartBeatType.Enabled = false;
                // Position 0 is the first dictionary entry, Multicast, so versions without a
                // choice always save Multicast.
                this.cmbHeartBeatType.SelectedIndex = 0;
            }
        }

        #endregion

        /// <summary>
        /// The binding source, tooltip and error provider are created with the components container
        /// and are disposed here; the help provider is created outside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the layout, this wires the Load handler and the version combo's
        /// SelectedIndexChanged handler, so renaming either method requires updating it here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OTISICDHeartbeatConfigEditor));
            this.OTISICDHEartBeatConfigbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.OTISICDHeartBeatConfigtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.OTISICDHeartBeaterrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.OTISICDHeartbeatConfighelpProvider = new System.Windows.Forms.HelpProvider();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbHeartBeatType = new System.Windows.Forms.ComboBox();
            this.lblICDVersion = new System.Windows.Forms.Label();
            this.lblHeartBeatType = new System.Windows.Forms.Label();
            this.cmbICDVersion = new System.Windows.Forms.ComboBox();
            this.lblICDHeartBeatNote = new System.Windows.Forms.Label();
            this.gpBoxEncryption = new System.Windows.Forms.GroupBox();
            this.chkEncryption = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.OTISICDHEartBeatConfigbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OTISICDHeartBeaterrorProvider)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.gpBoxEncryption.SuspendLayout();
            this.SuspendLayout();
            // 
            // OTISICDHeartBeaterrorProvider
            // 
            this.OTISICDHeartBeaterrorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.cmbHeartBeatType, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.lblICDVersion, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblHeartBeatType, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.cmbICDVersion, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.OTISICDHeartbeatConfighelpProvider.SetShowHelp(this.tableLayoutPanel4, ((bool)(resources.GetObject("tableLayoutPanel4.ShowHelp"))));
            // 
            // cmbHeartBeatType
            // 
            this.cmbHeartBeatType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeartBeatType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbHeartBeatType, "cmbHeartBeatType");
            this.cmbHeartBeatType.Name = "cmbHeartBeatType";
            this.OTISICDHeartbeatConfighelpProvider.SetShowHelp(this.cmbHeartBeatType, ((bool)(resources.GetObject("cmbHeartBeatType.ShowHelp"))));
            // 
            // lblICDVersion
            // 
            resources.ApplyResources(this.lblICDVersion, "lblICDVersion");
            this.lblICDVersion.Name = "lblICDVersion";
            this.OTISICDHeartbeatConfighelpProvider.SetShowHelp(this.lblICDVersion, ((bool)(resources.GetObject("lblICDVersion.ShowHelp"))));
            // 
            // lblHeartBeatType
            // 
            resources.ApplyResources(this.lblHeartBeatType, "lblHeartBeatType");
            this.lblHeartBeatType.Name = "lblHeartBeatType";
            this.OTISICDHeartbeatConfighelpProvider.SetShowHelp(this.lblHeartBeatType, ((bool)(resources.GetObject("lblHeartBeatType.ShowHelp"))));
            // 
            // cmbICDVersion
            // 
            this.cmbICDVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbICDVersion.FormattingEnabled = true;
            resources.ApplyResources(this.cmbICDVersion, "cmbICDVersion");
            this.cmbICDVersion.Name = "cmbICDVersion";
            this.OTISICDHeartbeatConfighelpProvider.SetShowHelp(this.cmbICDVersion, ((bool)(resources.GetObject("cmbICDVersion.ShowHelp"))));
            this.cmbICDVersion.SelectedIndexChanged += new System.EventHandler(this.cmbICDVersion_SelectedIndexChanged);
            // 
            // lblICDHeartBeatNote
            // 
            resources.ApplyResources(this.lblICDHeartBeatNote, "lblICDHeartBeatNote");
            this.lblICDHeartBeatNote.Name = "lblICDHeartBeatNote";
            // 
            // gpBoxEncryption
            // 
            this.gpBoxEncryption.Controls.Add(this.chkEncryption);
            resources.ApplyResources(this.gpBoxEncryption, "gpBoxEncryption");
            this.gpBoxEncryption.Name = "gpBoxEncryption";
            this.OTISICDHeartbeatConfighelpProvider.SetShowHelp(this.gpBoxEncryption, ((bool)(resources.GetObject("gpBoxEncryption.ShowHelp"))));
            this.gpBoxEncryption.TabStop = false;
            // 
            // chkEncryption
            // 
            resources.ApplyResources(this.chkEncryption, "chkEncryption");
            this.chkEncryption.Name = "chkEncryption";
            this.OTISICDHeartbeatConfighelpProvider.SetShowHelp(this.chkEncryption, ((bool)(resources.GetObject("chkEncryption.ShowHelp"))));
            this.chkEncryption.UseVisualStyleBackColor = true;
            // 
            // OTISICDHeartbeatConfigEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpBoxEncryption);
            this.Controls.Add(this.lblICDHeartBeatNote);
            this.Controls.Add(this.tableLayoutPanel4);
            this.Name = "OTISICDHeartbeatConfigEditor";
            this.OTISICDHeartbeatConfighelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.TELMERIODefaultLandingMatrixEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.OTISICDHEartBeatConfigbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OTISICDHeartBeaterrorProvider)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.gpBoxEncryption.ResumeLayout(false);
            this.gpBoxEncryption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
