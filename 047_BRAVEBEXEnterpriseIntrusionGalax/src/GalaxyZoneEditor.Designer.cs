namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{ 
    public class GalaxyZoneEditor : System.Windows.Forms.UserControl, 
                                    LanneDex.CrossFire.Client.Core.IClientComponentControlBuilder,
                                    LanneDex.CrossFire.Client.Core.IClientComponentControlEvents,
                                    LanneDex.CrossFire.Client.Core.ISupportedCommonTabs
    {
        private BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureZone galaxyZoneObject;
        private readonly LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControl actionControlTriggers;
        private System.Collections.Generic.List<string> listTriggerProperty;
        private System.Windows.Forms.CheckBox maintenanceModeCheckBox;
        private LanneDex.CrossFire.Client.Core.ClientComponentFormBehavior behavior;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl GalaxyTabControl;
        private System.Windows.Forms.TabPage TabPageGeneral;
        private System.Windows.Forms.TabPage TabPageStatus;
        private System.Windows.Forms.TabPage TabPageTriggers;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox txtZoneType;
        private System.Windows.Forms.Label lblZoneNumber;
        private System.Windows.Forms.Label lblZoneType;
        private System.Windows.Forms.TextBox txtZoneNumber;
        private System.Windows.Forms.TextBox txtBoard;
        private System.Windows.Forms.Label lblBoard;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label lblActiveStatus;
        private System.Windows.Forms.Label lblHardwareStatus;
        private System.Windows.Forms.Label lblAlarmStatus;
        private System.Windows.Forms.Label lblSupervisionStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtActiveStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtHardwareStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtAlarmStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtSupervisionStatus;
        private System.Windows.Forms.GroupBox groupBoxTriggers;
        private System.Windows.Forms.BindingSource GalaxyZoneBindingSource;
        private System.Windows.Forms.ErrorProvider GalaxyZoneErrorProvider;
        private System.Windows.Forms.ToolTip GalaxyZoneToolTipProvider;
        private System.Windows.Forms.HelpProvider GalaxyZoneHelpProvider;
        private System.Windows.Forms.CheckBox checkBoxSendToMonitoringStation;
        private System.Windows.Forms.CheckBox checkBoxSendToJournal;

        public GalaxyZoneEditor()
        {
            InitializeComponent();
            txtActiveStatus.LiveData = true;
            txtAlarmStatus.LiveData = true;
            txtHardwareStatus.LiveData = true;
            txtSupervisionStatus.LiveData = true;

            if (DesignMode)
                return;

            actionControlTriggers = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControl
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                ActionFilterType = LanneDex.CrossFire.Common.Actions.ActionFilterTypes.AllActions,
                EnablePropertyValueColumns = true,
                EnableScheduleColumn = true,
                Resettable = false
            };
            groupBoxTriggers.Controls.Add(actionControlTriggers);
        }

        public void Canceled(object sender, System.EventArgs args)
        {
        }

        public void Saved(object sender, LanneDex.CrossFire.Client.Core.SaveObjectEventArgs args)
        {
        }

        private void ClearError()
        {
            GalaxyZoneErrorProvider.Clear();
        }

        private void SetError(System.Windows.Forms.Control control, string errorToShow, LanneDex.CrossFire.Client.Core.SaveObjectEventArgs args)
        {
            GalaxyZoneErrorProvider.SetError(control, errorToShow);
            args.CancelArgs.Cancel = true;
        }

        public void Saving(object sender, LanneDex.CrossFire.Client.Core.SaveObjectEventArgs args)
        {
            galaxyZoneObject.SendToJournal = checkBoxSendToJournal.Checked;
            galaxyZoneObject.SendToMonitorStation = checkBoxSendToMonitoringStation.Checked;

            if (maintenanceModeCheckBox != null)
            {
                galaxyZoneObject.MaintenanceMode = maintenanceModeCheckBox.Checked;
            }
        }

        public LanneDex.CrossFire.Client.Core.ClientComponentFormBehavior Behavior
        {
            get
            {
                behavior = new LanneDex.CrossFire.Client.Core.ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = true,
                    ShowMaintenanceMode = true
                };

                return behavior;
            }
        }

        public System.Windows.Forms.BindingSource ComponentBindingSource
        {
            get { return GalaxyZoneBindingSource; }
        }

        public System.Windows.Forms.ErrorProvider ComponentErrorProvider
        {
            get { return GalaxyZoneErrorProvider; }
        }

        public System.Windows.Forms.HelpProvider ComponentHelpProvider
        {
            get { return GalaxyZoneHelpProvider; }
        }

        public System.Windows.Forms.ToolTip ComponentToolTip
        {
            get { return GalaxyZoneToolTipProvider; }
        }

        public LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceObject DataObject
        {
            set
            {
                galaxyZoneObject = value as Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureZone;
                GalaxyZoneBindingSource.DataSource = value;
            }
            get
            {
                return galaxyZoneObject;
            }
        }

        public string HelpKeyWord
        {
            get { return @"/frameimport/Galaxy_Zone/Galaxy_Zone_Overview.htm"; }
        }

        public string HelpNameSpace
        {
            get { return @"help\Galaxy-Integration.chm"; }
        }

        public LanneDex.CrossFire.Client.Core.ICommonTab[] CommonTabs
        {
            get
            {
                return new LanneDex.CrossFire.Client.Core.ICommonTab[] 
                {
                    new LanneDex.CrossFire.Client.ClientComponentsFramework.StateImagesPage()
                };
            }
        }

        public System.Windows.Forms.TabControl CrossfireControlTabControl
        {
            get { return GalaxyTabControl; }
        }

        private void DisableStatusControls()
        {
            lblAlarmStatus.Enabled = false;
            txtAlarmStatus.Enabled = false;
            lblActiveStatus.Enabled = false;
            txtActiveStatus.Enabled = false;
            lblHardwareStatus.Enabled = false;
            txtHardwareStatus.Enabled = false;
            lblSupervisionStatus.Enabled = false;
            txtSupervisionStatus.Enabled = false;
        }

        private void InitializeControls()
        {
            DisableStatusControls();

            GalaxyTabControl.Controls[0].Text = Properties.Resources.TabGeneralZoneText;
            GalaxyTabControl.Controls[1].Text = Properties.Resources.TabTriggersZoneText;
            GalaxyTabControl.Controls[2].Text = Properties.Resources.TabStatusZoneText;

            lblZoneNumber.Text = Properties.Resources.LabelZoneNumberText;
            lblZoneType.Text = Properties.Resources.LabelZoneTypeText;
            lblBoard.Text = Properties.Resources.LabelBoardText;
            lblAlarmStatus.Text = Properties.Resources.LabelAlarmStatusText;
            lblActiveStatus.Text = Properties.Resources.LabelActiveStatusText;
            lblHardwareStatus.Text = Properties.Resources.LabelHardwareStatusText;
            lblSupervisionStatus.Text = Properties.Resources.LabelSupervisionStatusText;

            checkBoxSendToJournal.Text = Properties.Resources.SendToJournalText;
            checkBoxSendToMonitoringStation.Text = Properties.Resources.SendToMonitoringStationText;

            if (galaxyZoneObject != null)
            {
                checkBoxSendToMonitoringStation.Checked = galaxyZoneObject.SendToMonitorStation;
                checkBoxSendToJournal.Checked = galaxyZoneObject.SendToJournal;
            }

            GalaxyZoneToolTipProvider.SetToolTip(txtZoneNumber, Properties.Resources.TooltipZoneNumberText);
            GalaxyZoneToolTipProvider.SetToolTip(txtZoneType, Properties.Resources.TooltipZoneTypeText);
            GalaxyZoneToolTipProvider.SetToolTip(txtBoard, Properties.Resources.TooltipBoardText);
            GalaxyZoneToolTipProvider.SetToolTip(txtActiveStatus, Properties.Resources.TooltipActiveStatusText);
            GalaxyZoneToolTipProvider.SetToolTip(txtAlarmStatus, Properties.Resources.TooltipAlarmStatusText);
            GalaxyZoneToolTipProvider.SetToolTip(txtHardwareStatus, Properties.Resources.TooltipHardwareStatusText);
            GalaxyZoneToolTipProvider.SetToolTip(txtSupervisionStatus, Properties.Resources.TooltipSupervisionStatusText);
        }

        private void InitializeTriggersTab()
        {
            try
            {
                listTriggerProperty = new System.Collections.Generic.List<string>()
                {
                    Properties.Resources.ActiveStatus, Properties.Resources.AlarmStatus, Properties.Resources.HardwareStatus, Properties.Resources.SupervisionStatus
                };

                actionControlTriggers.ValidProperties = listTriggerProperty;
                string constraint;

                if (galaxyZoneObject.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.Add)
                {
                    constraint = "Template = 0 AND (ControllerID = 0 OR ControllerID IS NULL)";
                }
                else
                {
                    constraint = string.Format("Template = 0 AND (ControllerID = {0} OR ControllerID IS NULL OR ControllerID = 0)", galaxyZoneObject.ObjectID);
                }
                actionControlTriggers.AddActionConstraint(typeof(LanneDex.CrossFire.Client.Actions.ActivateEvent), true, constraint, new object[0], false);
                actionControlTriggers.AddActionConstraint(typeof(LanneDex.CrossFire.Client.Actions.ActivateEventOutsideTimeSpec), true, constraint, new object[0], true);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        private void GalaxyZoneEditor_Load(object sender, System.EventArgs e)
        {
            try
            {
                InitializeControls();
                InitializeTriggersTab();

                if (galaxyZoneObject.State != LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.Add)
                {
                    txtZoneNumber.Text = galaxyZoneObject.ZoneNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    txtBoard.Text = galaxyZoneObject.BoardID == galaxyZoneObject.DeviceID ? Properties.Resources.MainBoard : Properties.Resources.Board + "- " + galaxyZoneObject.BoardID.ToString();
                }

                var galaxyPanelObject = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(new LanneDex.CrossFire.Common.Core.ObjectKey(typeof(Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePanel), galaxyZoneObject.DeviceID), false) as Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePanel;

                if (galaxyPanelObject != null)
                {
                    if (galaxyPanelObject.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing ||
                        galaxyPanelObject.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.StartSynchronization)
                    {
                        foreach (System.Windows.Forms.TabPage tabPage in GalaxyTabControl.TabPages)
                        {
                            foreach (System.Windows.Forms.Control control in tabPage.Controls)
                            {
                                control.Enabled = false;
                            }
                        }

                        if (ParentForm != null)
                        {
                            ParentForm.Controls.Find("nameTextBox", true)[0].Enabled = false;
                            ParentForm.Controls.Find("descriptionTextBox", true)[0].Enabled = false;
                            behavior.EnabledCheckBoxEnabled = false;
                        }
                    }
                }               

                {
                    LanneDex.CrossFire.Client.Core.IClientComponent objIClientComponent = LanneDex.CrossFire.Client.Core.ClientComponentsManager.GetComponent(typeof(GalaxyCCureObjects.GalaxyCCureZone));

                    if (LanneDex.CrossFire.Client.Core.ClientComponentsManager.TheCurrentOperator.CanDo(objIClientComponent.GetType().ToString(),
                        LanneDex.CrossFire.Client.ClientComponentsFramework.MaintenanceModeOnExecutor.MenuID, galaxyZoneObject.ObjectKey) &&
                        LanneDex.CrossFire.Client.Core.ClientComponentsManager.TheCurrentOperator.CanDo(objIClientComponent.GetType().ToString(),
                        LanneDex.CrossFire.Client.ClientComponentsFramework.MaintenanceModeOffExecutor.MenuID, galaxyZoneObject.ObjectKey))
                    {
                        maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;

                        if (maintenanceModeCheckBox != null)
                        {
                            LanneDex.CrossFire.Client.Core.MaintenanceModeUtilities.EnableCheckBox(maintenanceModeCheckBox);
                            maintenanceModeCheckBox.Checked = galaxyZoneObject.MaintenanceMode;
                        }
                    }

                    else
                    {
                        maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
                        if (maintenanceModeCheckBox != null)
                        {
                            maintenanceModeCheckBox.Checked = galaxyZoneObject.MaintenanceMode;
                        }
                        LanneDex.CrossFire.Client.Core.MaintenanceModeUtilities.DisableCheckBox(maintenanceModeCheckBox);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("Galaxy CCure Zone Client", ex.Message);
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

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GalaxyTabControl = new System.Windows.Forms.TabControl();
            this.TabPageGeneral = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblBoard = new System.Windows.Forms.Label();
            this.txtBoard = new System.Windows.Forms.TextBox();
            this.txtZoneType = new System.Windows.Forms.TextBox();
            this.GalaxyZoneBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblZoneNumber = new System.Windows.Forms.Label();
            this.lblZoneType = new System.Windows.Forms.Label();
            this.txtZoneNumber = new System.Windows.Forms.TextBox();
            this.checkBoxSendToMonitoringStation = new System.Windows.Forms.CheckBox();
            this.checkBoxSendToJournal = new System.Windows.Forms.CheckBox();
            this.TabPageTriggers = new System.Windows.Forms.TabPage();
            this.groupBoxTriggers = new System.Windows.Forms.GroupBox();
            this.TabPageStatus = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblActiveStatus = new System.Windows.Forms.Label();
            this.lblHardwareStatus = new System.Windows.Forms.Label();
            this.lblAlarmStatus = new System.Windows.Forms.Label();
            this.lblSupervisionStatus = new System.Windows.Forms.Label();
            this.txtActiveStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtHardwareStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtAlarmStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtSupervisionStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.GalaxyZoneErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.GalaxyZoneToolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.GalaxyZoneHelpProvider = new System.Windows.Forms.HelpProvider();
            this.GalaxyTabControl.SuspendLayout();
            this.TabPageGeneral.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyZoneBindingSource)).BeginInit();
            this.TabPageTriggers.SuspendLayout();
            this.TabPageStatus.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyZoneErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // GalaxyTabControl
            // 
            this.GalaxyTabControl.Controls.Add(this.TabPageGeneral);
            this.GalaxyTabControl.Controls.Add(this.TabPageTriggers);
            this.GalaxyTabControl.Controls.Add(this.TabPageStatus);
            this.GalaxyTabControl.Location = new System.Drawing.Point(3, 3);
            this.GalaxyTabControl.Name = "GalaxyTabControl";
            this.GalaxyTabControl.SelectedIndex = 0;
            this.GalaxyTabControl.Size = new System.Drawing.Size(536, 363);
            this.GalaxyTabControl.TabIndex = 0;
            // 
            // TabPageGeneral
            // 
            this.TabPageGeneral.Controls.Add(this.tableLayoutPanel1);
            this.TabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.TabPageGeneral.Name = "TabPageGeneral";
            this.TabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageGeneral.Size = new System.Drawing.Size(528, 337);
            this.TabPageGeneral.TabIndex = 0;
            this.TabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.16475F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 62.83525F));
            this.tableLayoutPanel1.Controls.Add(this.lblBoard, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtBoard, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtZoneType, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblZoneNumber, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblZoneType, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtZoneNumber, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxSendToMonitoringStation, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxSendToJournal, 1, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(522, 147);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lblBoard
            // 
            this.lblBoard.AutoSize = true;
            this.lblBoard.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblBoard.Location = new System.Drawing.Point(190, 58);
            this.lblBoard.Name = "lblBoard";
            this.lblBoard.Size = new System.Drawing.Size(0, 29);
            this.lblBoard.TabIndex = 5;
            this.lblBoard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtBoard
            // 
            this.txtBoard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtBoard.Location = new System.Drawing.Point(196, 61);
            this.txtBoard.Name = "txtBoard";
            this.txtBoard.ReadOnly = true;
            this.txtBoard.Size = new System.Drawing.Size(174, 20);
            this.txtBoard.TabIndex = 4;
            // 
            // txtZoneType
            // 
            this.txtZoneType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtZoneType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyZoneBindingSource, "GalaxyZoneType", true));
            this.txtZoneType.Location = new System.Drawing.Point(196, 32);
            this.txtZoneType.Name = "txtZoneType";
            this.txtZoneType.ReadOnly = true;
            this.txtZoneType.Size = new System.Drawing.Size(174, 20);
            this.txtZoneType.TabIndex = 3;
            // 
            // GalaxyZoneBindingSource
            // 
            this.GalaxyZoneBindingSource.DataSource = typeof(BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureZone);
            // 
            // lblZoneNumber
            // 
            this.lblZoneNumber.AutoSize = true;
            this.lblZoneNumber.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblZoneNumber.Location = new System.Drawing.Point(190, 0);
            this.lblZoneNumber.Name = "lblZoneNumber";
            this.lblZoneNumber.Size = new System.Drawing.Size(0, 29);
            this.lblZoneNumber.TabIndex = 0;
            this.lblZoneNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblZoneType
            // 
            this.lblZoneType.AutoSize = true;
            this.lblZoneType.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblZoneType.Location = new System.Drawing.Point(190, 29);
            this.lblZoneType.Name = "lblZoneType";
            this.lblZoneType.Size = new System.Drawing.Size(0, 29);
            this.lblZoneType.TabIndex = 1;
            this.lblZoneType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtZoneNumber
            // 
            this.txtZoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtZoneNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyZoneBindingSource, "ZoneNumber", true));
            this.txtZoneNumber.Location = new System.Drawing.Point(196, 3);
            this.txtZoneNumber.Name = "txtZoneNumber";
            this.txtZoneNumber.ReadOnly = true;
            this.txtZoneNumber.Size = new System.Drawing.Size(174, 20);
            this.txtZoneNumber.TabIndex = 2;
            // 
            // checkBoxSendToMonitoringStation
            // 
            this.checkBoxSendToMonitoringStation.AutoSize = true;
            this.checkBoxSendToMonitoringStation.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GalaxyZoneBindingSource, "SendToMonitorStation", true));
            this.checkBoxSendToMonitoringStation.Location = new System.Drawing.Point(196, 90);
            this.checkBoxSendToMonitoringStation.Name = "checkBoxSendToMonitoringStation";
            this.checkBoxSendToMonitoringStation.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSendToMonitoringStation.TabIndex = 6;
            this.checkBoxSendToMonitoringStation.UseVisualStyleBackColor = true;
            // 
            // checkBoxSendToJournal
            // 
            this.checkBoxSendToJournal.AutoSize = true;
            this.checkBoxSendToJournal.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GalaxyZoneBindingSource, "SendToJournal", true));
            this.checkBoxSendToJournal.Location = new System.Drawing.Point(196, 119);
            this.checkBoxSendToJournal.Name = "checkBoxSendToJournal";
            this.checkBoxSendToJournal.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSendToJournal.TabIndex = 7;
            this.checkBoxSendToJournal.UseVisualStyleBackColor = true;
            // 
            // TabPageTriggers
            // 
            this.TabPageTriggers.Controls.Add(this.groupBoxTriggers);
            this.TabPageTriggers.Location = new System.Drawing.Point(4, 22);
            this.TabPageTriggers.Name = "TabPageTriggers";
            this.TabPageTriggers.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageTriggers.Size = new System.Drawing.Size(528, 337);
            this.TabPageTriggers.TabIndex = 2;
            this.TabPageTriggers.UseVisualStyleBackColor = true;
            // 
            // groupBoxTriggers
            // 
            this.groupBoxTriggers.Location = new System.Drawing.Point(0, 5);
            this.groupBoxTriggers.Name = "groupBoxTriggers";
            this.groupBoxTriggers.Size = new System.Drawing.Size(505, 313);
            this.groupBoxTriggers.TabIndex = 1;
            this.groupBoxTriggers.TabStop = false;
            // 
            // TabPageStatus
            // 
            this.TabPageStatus.Controls.Add(this.tableLayoutPanel3);
            this.TabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.TabPageStatus.Name = "TabPageStatus";
            this.TabPageStatus.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageStatus.Size = new System.Drawing.Size(528, 337);
            this.TabPageStatus.TabIndex = 1;
            this.TabPageStatus.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.lblActiveStatus, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblHardwareStatus, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblAlarmStatus, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblSupervisionStatus, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.txtActiveStatus, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.txtHardwareStatus, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.txtAlarmStatus, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.txtSupervisionStatus, 1, 3);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 21);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(446, 117);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // lblActiveStatus
            // 
            this.lblActiveStatus.AutoSize = true;
            this.lblActiveStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblActiveStatus.Location = new System.Drawing.Point(220, 0);
            this.lblActiveStatus.Name = "lblActiveStatus";
            this.lblActiveStatus.Size = new System.Drawing.Size(0, 29);
            this.lblActiveStatus.TabIndex = 0;
            this.lblActiveStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHardwareStatus
            // 
            this.lblHardwareStatus.AutoSize = true;
            this.lblHardwareStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblHardwareStatus.Location = new System.Drawing.Point(220, 29);
            this.lblHardwareStatus.Name = "lblHardwareStatus";
            this.lblHardwareStatus.Size = new System.Drawing.Size(0, 29);
            this.lblHardwareStatus.TabIndex = 1;
            this.lblHardwareStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAlarmStatus
            // 
            this.lblAlarmStatus.AutoSize = true;
            this.lblAlarmStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblAlarmStatus.Location = new System.Drawing.Point(220, 58);
            this.lblAlarmStatus.Name = "lblAlarmStatus";
            this.lblAlarmStatus.Size = new System.Drawing.Size(0, 29);
            this.lblAlarmStatus.TabIndex = 2;
            this.lblAlarmStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSupervisionStatus
            // 
            this.lblSupervisionStatus.AutoSize = true;
            this.lblSupervisionStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSupervisionStatus.Location = new System.Drawing.Point(220, 87);
            this.lblSupervisionStatus.Name = "lblSupervisionStatus";
            this.lblSupervisionStatus.Size = new System.Drawing.Size(0, 30);
            this.lblSupervisionStatus.TabIndex = 6;
            this.lblSupervisionStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtActiveStatus
            // 
            this.txtActiveStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyZoneBindingSource, "InputStateStatus", true));
            this.txtActiveStatus.Location = new System.Drawing.Point(226, 3);
            this.txtActiveStatus.Name = "txtActiveStatus";
            this.txtActiveStatus.Size = new System.Drawing.Size(169, 20);
            this.txtActiveStatus.TabIndex = 8;
            // 
            // txtHardwareStatus
            // 
            this.txtHardwareStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyZoneBindingSource, "GalaxyInputHardwareStatus", true));
            this.txtHardwareStatus.Location = new System.Drawing.Point(226, 32);
            this.txtHardwareStatus.Name = "txtHardwareStatus";
            this.txtHardwareStatus.Size = new System.Drawing.Size(169, 20);
            this.txtHardwareStatus.TabIndex = 9;
            // 
            // txtAlarmStatus
            // 
            this.txtAlarmStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyZoneBindingSource, "AlarmStatus", true));
            this.txtAlarmStatus.Location = new System.Drawing.Point(226, 61);
            this.txtAlarmStatus.Name = "txtAlarmStatus";
            this.txtAlarmStatus.Size = new System.Drawing.Size(169, 20);
            this.txtAlarmStatus.TabIndex = 10;
            // 
            // txtSupervisionStatus
            // 
            this.txtSupervisionStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyZoneBindingSource, "GalaxyInputSupervisionStatus", true));
            this.txtSupervisionStatus.Location = new System.Drawing.Point(226, 90);
            this.txtSupervisionStatus.Name = "txtSupervisionStatus";
            this.txtSupervisionStatus.Size = new System.Drawing.Size(169, 20);
            this.txtSupervisionStatus.TabIndex = 14;
            // 
            // GalaxyZoneErrorProvider
            // 
            this.GalaxyZoneErrorProvider.ContainerControl = this;
            // 
            // GalaxyZoneEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GalaxyTabControl);
            this.Name = "GalaxyZoneEditor";
            this.Size = new System.Drawing.Size(558, 385);
            this.Load += new System.EventHandler(this.GalaxyZoneEditor_Load);
            this.GalaxyTabControl.ResumeLayout(false);
            this.TabPageGeneral.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyZoneBindingSource)).EndInit();
            this.TabPageTriggers.ResumeLayout(false);
            this.TabPageStatus.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyZoneErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
