using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using System;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Client.Core;
using System.Globalization;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    public class LORMETROGlobalSettingsEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {

        private TKECCUREGlobalSettings _tkGlobalSettings;
        private string DefaultIpAddress = "192.168.0.1"; // Must be initialization of Ip address.
        private string DefaultSubnetMask = "255.255.255.254"; // Must be initialization of Ip address.
       

        public static readonly System.Diagnostics.TraceSwitch _drateNexGlobalSettingsEditor = new System.Diagnostics.TraceSwitch("BelreRen Global settings", "BelreRenES global settings traceswitch");
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);
     
        /// <summary>
        /// Gets or sets the BelreRen Global settings that will be edited by this page.
        /// </summary>
        public TKECCUREGlobalSettings LORMETROGlobalSettings
        {
            get
            {
                return _tkGlobalSettings;
            }
            set
            {
                _tkGlobalSettings = value;
            }
        }
        public LORMETROGlobalSettingsEditor()
        {
            IDataServiceCollection tkGlobalSettingsInstance = ClientServerConnection.Instance.FindCollection(typeof(LORMETROGlobalSettings)) as IDataServiceCollection;

            // Code added so as to check if there is already an instance of TK Global Settings in the application.
            if (tkGlobalSettingsInstance.Count() > 1)
            {
                MessageBox.Show( Properties.Resources.MultipleTkInstancesError, Properties.Resources.ErrorForMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            InitializeComponent();
        }



        /// <summary>
        /// IClientComponent Controls builder's method to return HelpKeyWord for particular user control. Used to display help for the Client Component
        /// </summary>
        public string HelpKeyWord
        {
            get
            {
                return "Chapter3/Chap3-2.htm";
            }
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return Help Name Space. Used to display help for the Client Component
        /// </summary>
        public string HelpNameSpace
        {
            get
            {
                return "help\\TK.chm";
            }
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return ComponentErrorProvider control
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get 
            {
                return errorProvider1;
            }
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return ComponentHelpProvider control
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get { return helpProvider1; }
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return ComponentToolTip control
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get {  return toolTip1; }
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return DataObject control
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return _tkGlobalSettings;
            }
            set
            {
                _tkGlobalSettings = value as TKECCUREGlobalSettings;
                bindingSource1.DataSource = value;
                InitializeExistingCommuincationMode();
            }
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return ComponentBindingSource control
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get {  return bindingSource1; }
        }

        /// <summary>
        /// IClientComponent Controls builder's method to return Behavior control
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                ClientComponentFormBehavior behaviorCfg = new ClientComponentFormBehavior();

                if (behaviorCfg != null)
                {
                    behaviorCfg.PartitionEnabled = true;
                    behaviorCfg.ShowDefaultControls = true;
                    behaviorCfg.ShowToolBar = true;
                    behaviorCfg.EnabledCheckBoxEnabled = false;
                    behaviorCfg.ShowSaveAndNew = false;
                    behaviorCfg.Sizable = false;
                    behaviorCfg.ShowCreateCopy = false;
                    behaviorCfg.ShowMaintenanceMode = false;
                    behaviorCfg.ShowDescription = false; //No Description control.
                }

                return behaviorCfg;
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.broadcastRadioBtn = new System.Windows.Forms.RadioButton();
            this.unicastRadioBtn = new System.Windows.Forms.RadioButton();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.broadcastRadioBtn);
            this.groupBox1.Controls.Add(this.unicastRadioBtn);
            this.groupBox1.Location = new System.Drawing.Point(24, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(475, 87);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Communication mode";
            // 
            // broadcastRadioBtn
            // 
            this.broadcastRadioBtn.AutoSize = true;
            this.broadcastRadioBtn.Location = new System.Drawing.Point(252, 39);
            this.broadcastRadioBtn.Name = "broadcastRadioBtn";
            this.broadcastRadioBtn.Size = new System.Drawing.Size(90, 20);
            this.broadcastRadioBtn.TabIndex = 1;
            this.broadcastRadioBtn.TabStop = true;
            this.broadcastRadioBtn.Text = "Broadcast";
            this.broadcastRadioBtn.UseVisualStyleBackColor = true;
            // 
            // unicastRadioBtn
            // 
            this.unicastRadioBtn.AutoSize = true;
            this.unicastRadioBtn.Location = new System.Drawing.Point(85, 39);
            this.unicastRadioBtn.Name = "unicastRadioBtn";
            this.unicastRadioBtn.Size = new System.Drawing.Size(73, 20);
            this.unicastRadioBtn.TabIndex = 0;
            this.unicastRadioBtn.TabStop = true;
            this.unicastRadioBtn.Text = "Unicast";
            this.unicastRadioBtn.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // LORMETROGlobalSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "LORMETROGlobalSettingsEditor";
            this.Size = new System.Drawing.Size(532, 139);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

      
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton broadcastRadioBtn;
        private System.Windows.Forms.RadioButton unicastRadioBtn;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.BindingSource bindingSource1;
         
        /// <summary>
        /// IClientComponent Controls builder's interface method. Called before the control is canceled(e.g.Create, Create and New ...). Used to write to the log or other before cancel stuff
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="args">Event args</param>
        public void Canceled(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// IClientComponent Controls builder's interface method. Called after the control is saved(e.g. Create, Create and New ...). Used to write to the log or other after save stuff
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="args">Event args</param>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// IClientComponent Controls builder's interface method. Called by CF before the control is saved(e.g. Create, Create and New ...). Used to write to the log or other before save stuff
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="args">Event args</param>
        /// 
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                // Code added so as to check if there is already an instance of TK Global Settings in the application and whether it is not the instance that is being edited.
                IDataServiceCollection tkGlobalSettingsInstance = ClientServerConnection.Instance.FindCollection(typeof(LORMETROGlobalSettings)) as IDataServiceCollection;

                if (tkGlobalSettingsInstance.Any() && _tkGlobalSettings.ObjectID != tkGlobalSettingsInstance.Cast<LORMETROGlobalSettings>().FirstOrDefault().ObjectID)
                {
                    args.CancelArgs.Cancel = true;
                    MessageBox.Show(Properties.Resources.MultipleTkInstancesError, Properties.Resources.ErrorForMsgBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                CommunicationModeEnumClass.CommunicationModeEnum oldCommunicationMode = _tkGlobalSettings.CommunicationMode;
                CommunicationModeEnumClass.CommunicationModeEnum newCommunicationMode = broadcastRadioBtn.Checked == true ? CommunicationModeEnumClass.CommunicationModeEnum.BROADCAST : CommunicationModeEnumClass.CommunicationModeEnum.UNICAST;

                IDataServiceCollection esObjectInstance = ClientServerConnection.Instance.FindCollection(typeof(LanlaVelES)) as IDataServiceCollection;

                if (oldCommunicationMode != newCommunicationMode)
                {
                    if (esObjectInstance.Any())
                    {
                        DialogResult result = MessageBox.Show(Properties.Resources.ChangeCommModemsg,Properties.Resources.ChangeCommModeTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (result == DialogResult.OK)
                        {
                            // updating iP address as empty and disabling ES objects if Communication mode is been changed to BROADCAST
                            if (newCommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.BROADCAST)
                            {
                                foreach (LanlaVelES esObject in esObjectInstance)
                                {
                                    esObject.IpAddress1 = String.Empty;
                                    esObject.IpAddress2 = String.Empty;
                                    esObject.IpAddress3 = String.Empty;
                                    esObject.IpAddress4 = String.Empty;
                                    esObject.IpAddress5 = String.Empty;
                                    esObject.CommunicationStatus = CommunicationStateEnum.Disabled;
                                    esObject.MasterIPAddress = null;
                                    esObject.Enabled = false;

                                    DataObject.Container.Add(esObject);
                                }
                            }

                            if (newCommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.UNICAST)
                            {                                
                                foreach (LanlaVelES esObject in esObjectInstance)
                                {
                                    esObject.CommunicationStatus = CommunicationStateEnum.Disabled;
                                    esObject.ServerIPAddress = DefaultIpAddress;
                                    esObject.ServerIPAddressSubnetMask = DefaultSubnetMask;
                                    esObject.MasterIPAddress = null;
                                    esObject.Enabled = false;

                                    DataObject.Container.Add(esObject);
                                }                                
                            }

                            _tkGlobalSettings.CommunicationMode = (broadcastRadioBtn.Checked) ? CommunicationModeEnumClass.CommunicationModeEnum.BROADCAST : CommunicationModeEnumClass.CommunicationModeEnum.UNICAST;
                        }
                        else if (result == DialogResult.Cancel)
                        {
                            args.CancelArgs.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        _tkGlobalSettings.CommunicationMode = (broadcastRadioBtn.Checked) ? CommunicationModeEnumClass.CommunicationModeEnum.BROADCAST : CommunicationModeEnumClass.CommunicationModeEnum.UNICAST;
                    }
                }
                else
                {
                    _tkGlobalSettings.CommunicationMode = (broadcastRadioBtn.Checked) ? CommunicationModeEnumClass.CommunicationModeEnum.BROADCAST : CommunicationModeEnumClass.CommunicationModeEnum.UNICAST;
                }
            }
            catch (Exception ex)
            {
                string traceMessage = string.Format(CultureInfo.InvariantCulture, "Exception: LORMETROGlobalSettingsEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(traceMessage, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_drateNexGlobalSettingsEditor.TraceVerbose, traceMessage);
            }
        }

        /// <summary>
        /// This method will check for existing Communication Mode and will set UNICAST or BROADCAST "Radio Button" to true depending on existing Communication mode
        /// </summary>
        public void InitializeExistingCommuincationMode()
        {
            try
            {
                if (_tkGlobalSettings != null)
                {
                    TKECCUREGlobalSettings dataObject = _tkGlobalSettings as TKECCUREGlobalSettings;
                    if (dataObject != null && dataObject.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.UNICAST)
                    {
                        unicastRadioBtn.Checked = true;
                    }
                    else if (dataObject != null && dataObject.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.BROADCAST)
                    {
                        broadcastRadioBtn.Checked = true;
                    }
                }
                else
                {
                    unicastRadioBtn.Checked = false;
                    broadcastRadioBtn.Checked = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
