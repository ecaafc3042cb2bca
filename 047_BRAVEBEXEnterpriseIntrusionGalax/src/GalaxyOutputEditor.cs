/*
 * Provides the editor control for one Galaxy output, shown inside a host form that uses the
 * providers, binding source and form behavior it exposes. The host assigns the object through
 * DataObject, which feeds the binding source. The control's Load event then sets the captions,
 * fills the board text and looks up the owning panel to lock the editor while that panel
 * synchronizes. It also finds the host's maintenance-mode checkbox and enables or disables it by
 * the operator's permissions. Saving copies the checkbox states back onto the object, so it relies
 * on Load having found that checkbox first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.Properties;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// This class handles the editor form in which users view and modify a Galaxy output.
    /// </summary>
    public class GalaxyOutputEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        /// <summary>
        /// Typed reference to the edited object, set only by the DataObject setter; it is null if
        /// the assigned object is not a GalaxyCCureOutput.
        /// </summary>
        private GalaxyCCureOutput galaxyOutputObject;
        /// <summary>
        /// Checkbox owned by the parent form, looked up in Load; it stays null until then, and
        /// Saving skips maintenance mode while it is null.
        /// </summary>
        private CheckBox maintenanceModeCheckBox;
        /// <summary>
        /// Last instance handed out by Behavior; Load changes it in place when it locks the editor.
        /// </summary>
        private ClientComponentFormBehavior behavior;

        /// <summary>
        ///  This method creates the Galaxy output editor.
        /// </summary>
        public GalaxyOutputEditor()
        {
            // Must run before the next line, because txtActiveStatus is only created here.
            InitializeComponent();

            // we want to live update the Active Status field
            this.txtActiveStatus.LiveData = true;
        }

        /// <summary>
        /// This method determine which form behaviors are enabled.
        /// </summary>
        public ClientComponentFormBehavior Behavior =>
            this.behavior = new ClientComponentFormBehavior()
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

        /// <summary>
        /// This method gets the component binding source.
        /// </summary>
        public BindingSource ComponentBindingSource => GalaxyOutputBindingSource;

        /// <summary>
        /// This method is called when editing of the galaxy output is canceled.
        /// </summary>
        public void Canceled(object sender, System.EventArgs args)
        {
        }

        /// <summary>
        /// This method Gets the object error provide .
        /// </summary>
        public ErrorProvider ComponentErrorProvider => GalaxyOutputErrorProvider;

        /// <summary>
        /// This method gets the object help provider.
        /// </summary>
        public HelpProvider ComponentHelpProvider => GalaxyOutputHelpProvider;

        /// <summary>
        /// This method gets the tool tip provider of the editor.
        /// </summary>
        public ToolTip ComponentToolTip => GalaxyOutputToolTipProvider;

        /// <summary>
        /// This methoid gets the galaxy output dataobject.
        /// </summary>
        public IDataServiceObject DataObject
        {
            // Returns the typed field, so a host that assigned some other object type reads back
            // null.
            get { return galaxyOutputObject; }
            set
            {
                galaxyOutputObject = value as GalaxyCCureOutput;
                // Binds the value as given, which refreshes every control bound to OutputNumber,
                // GalaxyOutputFunctions, ActiveStatus and the two send flags.
                GalaxyOutputBindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// This methoid gets the help key word.
        /// </summary>
        public string HelpKeyWord => "/frameimport/Galaxy_Output/Galaxy_Output_Overview.htm";

        /// <summary>
        /// This methoid gets the Help name space.
        /// </summary>
        public string HelpNameSpace => @"help\Galaxy-Integration.chm";

        /// <summary>
        /// This method is called after the galaxy output has been saved.
        /// </summary>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// This method is used to update object status modified in the galaxy output editor form.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Copies the two send flags from the checkboxes to the object directly rather than
            // waiting for their data bindings to write them.
            galaxyOutputObject.OpSendToJournal = checkBoxSendToJournal.Checked;
            galaxyOutputObject.OpSendToMonitorStation = checkBoxSendToMonitoringStation.Checked;

            // The maintenance flag is written only when Load found the host's checkbox.
            if (this.maintenanceModeCheckBox != null)
            {
                this.galaxyOutputObject.MaintenanceMode = this.maintenanceModeCheckBox.Checked;
            }
        }

        /// <summary>
        /// Builds a new one-element array holding a fresh StateImagesPage on every read.
        /// </summary>
        public ICommonTab[] CommonTabs => new LanneDex.CrossFire.Client.Core.ICommonTab[1]
        {
            new StateImagesPage()
        };

        /// <summary>
        /// Hands the host the same tab control whose first two pages InitializeControls relabels.
        /// </summary>
        public TabControl CrossfireControlTabControl => GalaxyTabControl;

        /// <summary>
        /// This method disables the status controls in the galaxy output editor form.
        /// </summary>
        private void DisableStatusControls()
        {
            this.lblActiveStatus.Enabled = false;
            this.txtActiveStatus.Enabled = false;
        }

        /// <summary>
        /// This method initializes all the controls in galaxy editor form.
        /// </summary>
        private void InitializeControls()
        {
            // Leaves the live-updated Active Status field and its label read-only for display.
            this.DisableStatusControls();

            // Index 0 is TabPageGeneral and index 1 is TabPageStatus, in the order
            // InitializeComponent adds them; reordering the pages would swap these captions.
            GalaxyTabControl.Controls[0].Text = Resources.TabGeneralOutputText;
            GalaxyTabControl.Controls[1].Text = Resources.TabStatusOutputText;
            this.lblOutputNumber.Text = Resources.LabelOutputNumberText;
            this.lblActiveStatus.Text = Resources.LabelActiveStatusText;
            this.lblBoard.Text = Resources.LabelBoardText;
            this.lblOutputFunctions.Text = Resources.LabelFunctionText;
            this.checkBoxSendToJournal.Text = Resources.SendToJournalText;
            this.checkBoxSendToMonitoringStation.Text = Resources.SendToMonitoringStationText;

            // The checkbox states are filled only when an object was assigned before Load.
            if (galaxyOutputObject != null)
            {
                checkBoxSendToMonitoringStation.Checked = galaxyOutputObject.OpSendToMonitorStation;
                checkBoxSendToJournal.Checked = galaxyOutputObject.OpSendToJournal;
            }

            this.GalaxyOutputToolTipProvider.SetToolTip(
                this.txtOutputNumber, Resources.TooltipOutputNumberText);
            this.GalaxyOutputToolTipProvider.SetToolTip(
                 lblOutputFunctions, Resources.TooltipOutputTypeText);
        }

        /// <summary>
        /// Load galaxy output editor form.
        /// </summary>
        private void GalaxyOutputEditor_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeControls();
                // New objects keep an empty board field. For others, a BoardID equal to DeviceID
                // shows "Main Board"; otherwise BoardID 3 shows "Board-3".
                if (galaxyOutputObject.State != ObjectState.New)
                {
                    txtBoard.Text = galaxyOutputObject.BoardID == galaxyOutputObject.DeviceID
                        ? "Main Board"
                        : "Board-" + galaxyOutputObject.BoardID;
                }

                // The output's DeviceID is used as the key of its owning GalaxyCCurePanel; if no
                // panel is found, nothing is locked.
                GalaxyCCurePanel galaxyCcurePanelObject =
                    ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel),
                        galaxyOutputObject.DeviceID), false) as GalaxyCCurePanel;
                if (galaxyCcurePanelObject != null)
                {
                    // A synchronization in progress or queued locks the editor.
                    if (galaxyCcurePanelObject.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing ||
                        (galaxyCcurePanelObject.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization))
                    {
                        // Disables each direct child of every tab page; the table layout panels
                        // are those children, so the fields inside them are disabled along with
                        // them.
                        foreach (System.Windows.Forms.TabPage page in this.GalaxyTabControl.TabPages)
                        {
                            foreach (System.Windows.Forms.Control control in page.Controls)
                            {
                                control.Enabled = false;
                            }
                        }

                        // Name and description boxes are found by name anywhere on the host form.
                        // The Enabled checkbox is switched off through the form behavior.
                        if (this.ParentForm != null)
                        {
                            this.ParentForm.Controls.Find("nameTextBox", true)[0].Enabled = false;
                            this.ParentForm.Controls.Find("descriptionTextBox", true)[0].Enabled = false;
                            this.behavior.EnabledCheckBoxEnabled = false;
                        }
                    }
                }

                // Permission checks use the type name of the component registered for
                // GalaxyCCureOutput, together with this object's key.
                var component = ClientComponentsManager.GetComponent(
                    typeof(GalaxyCCureOutput));
                var type = component.GetType();

                var currentOperator = ClientComponentsManager.TheCurrentOperator;
                // The checkbox is enabled only when the operator may both turn maintenance mode on
                // and turn it off for this object.
                if (currentOperator.CanDo(type.ToString(), MaintenanceModeOnExecutor.MenuID,
                    this.galaxyOutputObject.ObjectKey) &&
                    currentOperator.CanDo(component.GetType().ToString(), MaintenanceModeOffExecutor.MenuID,
                        this.galaxyOutputObject.ObjectKey))
                {
                    this.maintenanceModeCheckBox =
                        this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    if (this.maintenanceModeCheckBox != null)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(this.maintenanceModeCheckBox);
                        this.maintenanceModeCheckBox.Checked = this.galaxyOutputObject.MaintenanceMode;
                    }
                }
                else
                {
                    // Without both rights the checkbox is still looked up and disabled, and it
                    // still shows the object's current maintenance state.
                    this.maintenanceModeCheckBox =
                        this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(this.maintenanceModeCheckBox);
                    if (this.maintenanceModeCheckBox != null)
                    {
                        this.maintenanceModeCheckBox.Checked = this.galaxyOutputObject.MaintenanceMode;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure during loading is written to the Windows event log under this source
                // name. The rest of the loading steps are skipped, and the editor stays open.
                System.Diagnostics.EventLog.WriteEntry("Galaxy CCure Output Client", ex.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the binding source, the error provider and the
            // tooltip, which were created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Holds the components registered with it in InitializeComponent so that Dispose can
        /// release them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl GalaxyTabControl;
        private System.Windows.Forms.TabPage TabPageGeneral;
        private System.Windows.Forms.TabPage TabPageStatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblOutputNumber;
        private System.Windows.Forms.TextBox txtOutputNumber;
        private System.Windows.Forms.Label lblOutputFunctions;
        private System.Windows.Forms.TextBox txtOutputFunctions;
        private System.Windows.Forms.TextBox txtBoard;
        private System.Windows.Forms.Label lblBoard;
        private System.Windows.Forms.ErrorProvider GalaxyOutputErrorProvider;
        private System.Windows.Forms.HelpProvider GalaxyOutputHelpProvider;
        private System.Windows.Forms.ToolTip GalaxyOutputToolTipProvider;
        private System.Windows.Forms.BindingSource GalaxyOutputBindingSource;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblActiveStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtActiveStatus;
        private System.Windows.Forms.CheckBox checkBoxSendToMonitoringStation;
        private System.Windows.Forms.CheckBox checkBoxSendToJournal;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GalaxyTabControl = new System.Windows.Forms.TabControl();
            this.TabPageGeneral = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxSendToMonitoringStation = new System.Windows.Forms.CheckBox();
            this.GalaxyOutputBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.checkBoxSendToJournal = new System.Windows.Forms.CheckBox();
            this.lblOutputFunctions = new System.Windows.Forms.Label();
            this.lblBoard = new System.Windows.Forms.Label();
            this.lblOutputNumber = new System.Windows.Forms.Label();
            this.txtOutputNumber = new System.Windows.Forms.TextBox();
            this.txtBoard = new System.Windows.Forms.TextBox();
            this.txtOutputFunctions = new System.Windows.Forms.TextBox();
            this.TabPageStatus = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblActiveStatus = new System.Windows.Forms.Label();
            this.txtActiveStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.GalaxyOutputErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.GalaxyOutputHelpProvider = new System.Windows.Forms.HelpProvider();
            this.GalaxyOutputToolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.GalaxyTabControl.SuspendLayout();
            this.TabPageGeneral.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyOutputBindingSource)).BeginInit();
            this.TabPageStatus.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyOutputErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // GalaxyTabControl
            // 
            this.GalaxyTabControl.Controls.Add(this.TabPageGeneral);
            this.GalaxyTabControl.Controls.Add(this.TabPageStatus);
            this.GalaxyTabControl.Location = new System.Drawing.Point(3, 3);
            this.GalaxyTabControl.Name = "GalaxyTabControl";
            this.GalaxyTabControl.SelectedIndex = 0;
            this.GalaxyTabControl.Size = new System.Drawing.Size(547, 247);
            this.GalaxyTabControl.TabIndex = 0;
            // 
            // TabPageGeneral
            // 
            this.TabPageGeneral.Controls.Add(this.tableLayoutPanel1);
            this.TabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.TabPageGeneral.Name = "TabPageGeneral";
            this.TabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageGeneral.Size = new System.Drawing.Size(539, 221);
            this.TabPageGeneral.TabIndex = 0;
            this.TabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.60163F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 62.39837F));
            this.tableLayoutPanel1.Controls.Add(this.checkBoxSendToMonitoringStation, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxSendToJournal, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblOutputFunctions, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblBoard, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblOutputNumber, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtOutputNumber, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtBoard, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtOutputFunctions, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 15);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(513, 188);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // checkBoxSendToMonitoringStation
            // 
            this.checkBoxSendToMonitoringStation.AutoSize = true;
            this.checkBoxSendToMonitoringStation.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GalaxyOutputBindingSource, "OpSendToMonitorStation", true));
            this.checkBoxSendToMonitoringStation.Location = new System.Drawing.Point(195, 114);
            this.checkBoxSendToMonitoringStation.Name = "checkBoxSendToMonitoringStation";
            this.checkBoxSendToMonitoringStation.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSendToMonitoringStation.TabIndex = 8;
            this.checkBoxSendToMonitoringStation.UseVisualStyleBackColor = true;
            // 
            // GalaxyOutputBindingSource
            // 
            this.GalaxyOutputBindingSource.DataSource = typeof(GalaxyCCureOutput);
            // 
            // checkBoxSendToJournal
            // 
            this.checkBoxSendToJournal.AutoSize = true;
            this.checkBoxSendToJournal.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.GalaxyOutputBindingSource, "OpSendToJournal", true));
            this.checkBoxSendToJournal.Location = new System.Drawing.Point(195, 151);
            this.checkBoxSendToJournal.Name = "checkBoxSendToJournal";
            this.checkBoxSendToJournal.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSendToJournal.TabIndex = 9;
            this.checkBoxSendToJournal.UseVisualStyleBackColor = true;
            // 
            // lblOutputFunctions
            // 
            this.lblOutputFunctions.AutoSize = true;
            this.lblOutputFunctions.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblOutputFunctions.Location = new System.Drawing.Point(189, 74);
            this.lblOutputFunctions.Name = "lblOutputFunctions";
            this.lblOutputFunctions.Size = new System.Drawing.Size(0, 37);
            this.lblOutputFunctions.TabIndex = 6;
            this.lblOutputFunctions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBoard
            // 
            this.lblBoard.AutoSize = true;
            this.lblBoard.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblBoard.Location = new System.Drawing.Point(189, 37);
            this.lblBoard.Name = "lblBoard";
            this.lblBoard.Size = new System.Drawing.Size(0, 37);
            this.lblBoard.TabIndex = 2;
            this.lblBoard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOutputNumber
            // 
            this.lblOutputNumber.AutoSize = true;
            this.lblOutputNumber.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblOutputNumber.Location = new System.Drawing.Point(189, 0);
            this.lblOutputNumber.Name = "lblOutputNumber";
            this.lblOutputNumber.Size = new System.Drawing.Size(0, 37);
            this.lblOutputNumber.TabIndex = 0;
            this.lblOutputNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtOutputNumber
            // 
            this.txtOutputNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyOutputBindingSource, "OutputNumber", true));
            this.txtOutputNumber.Location = new System.Drawing.Point(195, 3);
            this.txtOutputNumber.Name = "txtOutputNumber";
            this.txtOutputNumber.ReadOnly = true;
            this.txtOutputNumber.Size = new System.Drawing.Size(182, 20);
            this.txtOutputNumber.TabIndex = 1;
            // 
            // txtBoard
            // 
            this.txtBoard.Location = new System.Drawing.Point(195, 40);
            this.txtBoard.Name = "txtBoard";
            this.txtBoard.ReadOnly = true;
            this.txtBoard.Size = new System.Drawing.Size(182, 20);
            this.txtBoard.TabIndex = 5;
            // 
            // txtOutputFunctions
            // 
            this.txtOutputFunctions.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyOutputBindingSource, "GalaxyOutputFunctions", true));
            this.txtOutputFunctions.Location = new System.Drawing.Point(195, 77);
            this.txtOutputFunctions.Name = "txtOutputFunctions";
            this.txtOutputFunctions.ReadOnly = true;
            this.txtOutputFunctions.Size = new System.Drawing.Size(182, 20);
            this.txtOutputFunctions.TabIndex = 7;
            // 
            // TabPageStatus
            // 
            this.TabPageStatus.Controls.Add(this.tableLayoutPanel2);
            this.TabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.TabPageStatus.Name = "TabPageStatus";
            this.TabPageStatus.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageStatus.Size = new System.Drawing.Size(525, 221);
            this.TabPageStatus.TabIndex = 1;
            this.TabPageStatus.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.354F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.646F));
            this.tableLayoutPanel2.Controls.Add(this.lblActiveStatus, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtActiveStatus, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 37);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(492, 29);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // lblActiveStatus
            // 
            this.lblActiveStatus.AutoSize = true;
            this.lblActiveStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblActiveStatus.Location = new System.Drawing.Point(239, 0);
            this.lblActiveStatus.Name = "lblActiveStatus";
            this.lblActiveStatus.Size = new System.Drawing.Size(0, 29);
            this.lblActiveStatus.TabIndex = 0;
            this.lblActiveStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtActiveStatus
            // 
            this.txtActiveStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyOutputBindingSource, "ActiveStatus", true));
            this.txtActiveStatus.Enabled = false;
            this.txtActiveStatus.Location = new System.Drawing.Point(245, 3);
            this.txtActiveStatus.Name = "txtActiveStatus";
            this.txtActiveStatus.Size = new System.Drawing.Size(160, 20);
            this.txtActiveStatus.TabIndex = 1;
            // 
            // GalaxyOutputErrorProvider
            // 
            this.GalaxyOutputErrorProvider.ContainerControl = this;
            // 
            // GalaxyOutputEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GalaxyTabControl);
            this.Name = "GalaxyOutputEditor";
            this.Size = new System.Drawing.Size(564, 273);
            this.Load += new System.EventHandler(this.GalaxyOutputEditor_Load);
            this.GalaxyTabControl.ResumeLayout(false);
            this.TabPageGeneral.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyOutputBindingSource)).EndInit();
            this.TabPageStatus.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyOutputErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
