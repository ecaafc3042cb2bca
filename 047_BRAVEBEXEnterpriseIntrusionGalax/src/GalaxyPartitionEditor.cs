/*
 * Provides the editing panel for one Galaxy partition inside the host's component form, with
 * General, Triggers, Zone Assignments and Status tabs. The host assigns the partition through
 * DataObject, which feeds the binding source behind the partition-number and mode-status boxes.
 * When the control loads, it localizes its captions, sets up the trigger action list and fills the
 * zone grid from the partition-zone pairs. It also locks the editor while the owning panel is
 * synchronizing and enables the form's maintenance-mode checkbox according to the operator's
 * rights. Saving then copies that checkbox state back into the partition.
 */
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CheckBox = System.Windows.Forms.CheckBox;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.Properties;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using CommonUtilityClasses;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Implements the host interfaces that supply form behavior, providers, data binding, help
    /// topics, common tabs and save/cancel callbacks for the partition editor.
    /// </summary>
    public class GalaxyPartitionEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        #region globalVariables
        /// <summary>
        /// Found on the parent form during Load and read again in Saving; it stays null if Load
        /// never reached that step or the form has no such control.
        /// </summary>
        private CheckBox maintenanceModeCheckBox;
        /// <summary>
        /// The partition being edited, assigned through DataObject; Load and its helpers read it,
        /// so it must be set before the control loads.
        /// </summary>
        private GalaxyCCurePartition galaxyPartitionObject = null;
        /// <summary>
        /// Created only outside design mode, so it stays null when the designer builds the control.
        /// </summary>
        private readonly ActionControl actionControlTriggers;
        /// <summary>
        /// Passed to the action control as its valid properties; it holds only the mode-status
        /// property name.
        /// </summary>
        private List<string> listTriggerProperty;
        /// <summary>
        /// Holds the behavior object most recently built by the Behavior getter, so Load can change
        /// that same instance later.
        /// </summary>
        private ClientComponentFormBehavior behavior;
        #endregion

        #region Designer fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource GalaxyPartitionBindingSource;
        private System.Windows.Forms.ErrorProvider GalaxyPartitionErrorProvider;
        private System.Windows.Forms.HelpProvider GalaxyPartitionHelpProvider;
        private System.Windows.Forms.ToolTip GalaxyPartitionToolTipProvider;
        private System.Windows.Forms.TabControl GalaxyTabControl;
        private System.Windows.Forms.TabPage TabPageGeneral;
        private System.Windows.Forms.TabPage TabPageStatus;
        private System.Windows.Forms.TabPage TabPageTriggers;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblPartitionNumber;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtPartitionNumber;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label lblModeStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtModeStatus;
        private System.Windows.Forms.GroupBox groupBoxTriggers;
        private System.Windows.Forms.TabPage TabPageZoneAssignments;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridZoneAssignments;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZoneName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZoneNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZoneType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Board;
        #endregion

        #region constructor
        /// <summary>
        /// Builds the designer layout, then adds the trigger action control to the triggers group
        /// box at run time.
        /// </summary>
        public GalaxyPartitionEditor()
        {
            InitializeComponent();

            this.txtModeStatus.LiveData = true;

            //if we are in design mode return before initializing any of the custom objects below
            if (this.DesignMode) return;

            // Fills the triggers group box, accepts every action filter type and shows
            // property-value columns.
            this.actionControlTriggers = new ActionControl
            {
                Dock = DockStyle.Fill,
                ActionFilterType = ActionFilterTypes.All,
                EnablePropertyValueColumns = true,
                Resettable = false,
            };

            this.groupBoxTriggers.Controls.Add(this.actionControlTriggers);
        }

        #endregion

        #region Event handlers

        public void Canceled(object sender, EventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// Copies the maintenance-mode checkbox into the partition before it is saved; if Load
        /// never found the checkbox, the stored value is left as it was.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            if (this.maintenanceModeCheckBox != null)
            {
                this.galaxyPartitionObject.MaintenanceMode = this.maintenanceModeCheckBox.Checked;
            }
        }
        private void ClearError()
        {
            this.GalaxyPartitionErrorProvider.Clear();
        }

        /// <summary>
        /// Shows the message next to the control and cancels the pending save through the event
        /// arguments.
        /// </summary>
        private void SetError(Control control, string errorToShow, SaveObjectEventArgs args)
        {
            this.GalaxyPartitionErrorProvider.SetError(control, errorToShow);

            //Set the cancel flag 
            args.CancelArgs.Cancel = true;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Each read builds a new behavior object and replaces the stored one, so Load's later
        /// change applies only to the most recently built instance.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                this.behavior = new ClientComponentFormBehavior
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

                return this.behavior;
            }
        }

        public BindingSource ComponentBindingSource
        {
            get { return this.GalaxyPartitionBindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return this.GalaxyPartitionErrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return this.GalaxyPartitionHelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return this.GalaxyPartitionToolTipProvider; }
        }

        /// <summary>
        /// Reading returns the typed partition; writing also rebinds the controls to the new
        /// object.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get { return this.galaxyPartitionObject; }
            set
            {
                // A value that is not a partition leaves this field null, while the binding source
                // still receives the value.
                this.galaxyPartitionObject = (value as GalaxyCCurePartition);
                this.GalaxyPartitionBindingSource.DataSource = value;
            }
        }

        public string HelpKeyWord
        {
            get { return @"/frameimport/Galaxy_Partition/Galaxy_Partition_Overview.htm"; }
        }

        public string HelpNameSpace
        {
            get { return "help\\Galaxy-Integration.chm"; }
        }

        /// <summary>
        /// Returns a new array on each read, holding a single state-images page.
        /// </summary>
        public ICommonTab[] CommonTabs
        {
            get { return new ICommonTab[] { new StateImagesPage() }; }
        }

        public TabControl CrossfireControlTabControl
        {
            get { return GalaxyTabControl; }
        }

        #endregion
        #region Utility Methods

        /// <summary>
        /// Runs when the control loads, after the host has assigned DataObject. Captions come
        /// first, then triggers, the partition number, zones, the synchronization lock and the
        /// maintenance checkbox. An exception skips every remaining step.
        /// </summary>
        private void GalaxyPartitionEditor_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.InitializeControls();

                this.InitializeTriggersTab();

                // Looks up the owning panel by the partition's DeviceID; the result is null if no
                // panel object is found.
                GalaxyCCurePanel galaxyPanel = ClientServerConnection.Instance
                       .FindObject(new ObjectKey(typeof(GalaxyCCurePanel), new object[] { this.galaxyPartitionObject.DeviceID }), false) as GalaxyCCurePanel;

                // The partition number is written only for objects that are not marked deleted.
                if (this.galaxyPartitionObject.State != LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.Deleted)
                {
                    this.txtPartitionNumber.Text = this.galaxyPartitionObject.GroupNumber.ToString(CultureInfo.InvariantCulture);
                }

                LoadMappedZones();

                // While the panel is synchronizing, or its synchronization failed, the partition
                // must not be edited, so the editor is locked.
                if (null != galaxyPanel &&
                    (galaxyPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing
                    || galaxyPanel.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed))
                {
                    // Only the direct children of each tab page are disabled, which is enough
                    // because those children contain the other controls.
                    foreach (TabPage page in this.GalaxyTabControl.TabPages)
                    {
                        foreach (Control control in page.Controls)
                        {
                            control.Enabled = false;
                        }
                    }

                    if (this.ParentForm != null)
                    {
                        // Find searches the whole parent form recursively, and the first match is
                        // taken.
                        Control nameControl = this.ParentForm.Controls.Find("nameTextBox", true)[0];
                        nameControl.Enabled = false;
                        Control descriptionControl = this.ParentForm.Controls.Find("descriptionTextBox", true)[0];
                        descriptionControl.Enabled = false;
                        // Also turns off the form's enabled checkbox through the shared behavior
                        // instance.
                        this.behavior.EnabledCheckBoxEnabled = false;
                    }
                }


                // The permission checks use the client component's runtime type name as the
                // component identifier.
                IClientComponent galaxyPartitionclientComponent = ClientComponentsManager.GetComponent(typeof(GalaxyCCurePartition));
                string galaxyPartitionClientComponentID = galaxyPartitionclientComponent.GetType().ToString();

                // The checkbox is enabled only when the operator may run both the maintenance-on
                // and maintenance-off commands on this partition.
                if (ClientComponentsManager.TheCurrentOperator.CanDo(galaxyPartitionClientComponentID, MaintenanceModeOnExecutor.MenuID, this.galaxyPartitionObject.ObjectKey) &&
                    ClientComponentsManager.TheCurrentOperator.CanDo(galaxyPartitionClientComponentID, MaintenanceModeOffExecutor.MenuID, this.galaxyPartitionObject.ObjectKey))
                {
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    if (null != maintenanceModeCheckBox)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(maintenanceModeCheckBox);
                        maintenanceModeCheckBox.Checked = this.galaxyPartitionObject.MaintenanceMode;
                    }
                }
                else
                {
                    // Without both rights the checkbox is disabled, but it still shows the
                    // partition's current maintenance mode.
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(maintenanceModeCheckBox);
                    if (null != maintenanceModeCheckBox)
                    {
                        maintenanceModeCheckBox.Checked = this.galaxyPartitionObject.MaintenanceMode;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is written to the Windows event log, under this
                // source name.
                EventLog.WriteEntry("Galaxy CCure Partition Client", ex.Message);
            }
        }

        /// <summary>
        /// Sets localized tab, label, tooltip and column-header text, and keeps the mode-status box
        /// read-only.
        /// </summary>
        private void InitializeControls()
        {
            this.txtModeStatus.Enabled = false;

            //udpate tab page text
            this.GalaxyTabControl.Controls[0].Text = Resources.TabGeneralText;
            // Tab pages are indexed in the order they were added in InitializeComponent: General
            // 0, Triggers 1, Zone Assignments 2, Status 3.
            this.GalaxyTabControl.Controls[2].Text = Resources.TabZoneAssignmentText;
            this.GalaxyTabControl.Controls[3].Text = Resources.TabStatusText;
            this.GalaxyTabControl.Controls[1].Text = Resources.TabTriggersPartitionText;

            //Update Label text
            this.lblPartitionNumber.Text = Resources.LabelAreaNumberText;
            this.lblModeStatus.Text = Resources.LabelModeStatusText;

            this.GalaxyPartitionToolTipProvider.SetToolTip(this.txtPartitionNumber, Resources.TooltipPartitionNumberText);
            this.GalaxyPartitionToolTipProvider.SetToolTip(this.txtModeStatus, Resources.TooltipModeStatusText);

            this.dataGridZoneAssignments.Columns[0].HeaderText = Resources.ZoneNameHeaderText;
            this.dataGridZoneAssignments.Columns[1].HeaderText = Resources.ZoneNumberHeaderText;
            this.dataGridZoneAssignments.Columns[2].HeaderText = Resources.ZoneTypeHeaderText;
            this.dataGridZoneAssignments.Columns[3].HeaderText = Resources.BoardHeaderText;
        }

        /// <summary>
        /// Limits trigger properties to mode status and constrains ActivateEvent actions by a
        /// filter built from the partition. Errors are written only to trace output.
        /// </summary>
        private void InitializeTriggersTab()
        {
            try
            {
                this.listTriggerProperty = new List<string>();
                this.listTriggerProperty.Add(Resources.ModeStatus);
                actionControlTriggers.ValidProperties = this.listTriggerProperty;

                string requestString = null;

                // A deleted partition matches only actions with no controller, meaning
                // ControllerID is 0 or null.
                if (this.galaxyPartitionObject.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.Deleted)
                {
                    requestString = "Template = 0 AND (ControllerID = 0 OR ControllerID IS NULL)";
                }
                else
                {
                    // Example: an ObjectID of 42 gives "Template = 0 AND (ControllerID = 42 OR
                    // ControllerID IS NULL OR ControllerID = 0)".
                    requestString = String.Format("Template = 0 AND (ControllerID = {0} OR ControllerID IS NULL OR ControllerID = 0)", this.galaxyPartitionObject.ObjectID);
                }
                // Registers the filter for ActivateEvent actions with an empty parameter array,
                // since the filter contains no placeholders.
                this.actionControlTriggers.AddActionConstraint(typeof(ActivateEvent), true, requestString, new object[] { }, false);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Fills the read-only zone grid with one row per zone mapped to this partition. Each row
        /// holds name, number, type and board.
        /// </summary>
        private void LoadMappedZones()
        {
            try
            {
                object[] parameters = new object[] { this.galaxyPartitionObject.GUID };
                // The "?" in the filter is replaced by the partition GUID from parameters.
                DataServiceCollection dataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(PartitionZonePair), "PartitionGuid = ?", parameters) as DataServiceCollection;

                if (null != dataServiceCollection)
                {
                    // The array is sized for every pair, and slots for pairs whose zone is not
                    // found stay null. Because rows are added only after this loop, an exception
                    // here leaves the grid without any new rows.
                    object[] rowZone = new object[dataServiceCollection.Count];
                    int count = 0;
                    foreach (DataServiceObject element in dataServiceCollection)
                    {
                        PartitionZonePair pair = (PartitionZonePair)element;
                        object[] linkParameters = { pair.ZoneGUID };
                        GalaxyCCureZone zone = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCureZone), "GUID = ?", linkParameters, false) as GalaxyCCureZone;

                        if (null != zone)
                        {
                            // A zone is shown on the main board when its BoardID is 0 or equals
                            // its DeviceID. For example, BoardID 3 with DeviceID 1 shows the board
                            // resource text followed by "- 3".
                            string boardIndex = zone.BoardID != zone.DeviceID && zone.BoardID != 0 ? Resources.Board + "- " + zone.BoardID : Resources.MainBoard;
                            // Converts the stored zone type into a GalaxyZoneTypes value, so the
                            // grid cell displays the enum value instead of a raw number.
                            object zoneType = Enum.Parse(typeof(GalaxyZoneTypes), zone.ZoneType.ToString());
                            object[] rowValues = {zone.Name, zone.ZoneNumber.ToString(), zoneType, boardIndex};
                            rowZone[count] = rowValues;
                            count++;
                        }
                    }

                    // Null slots left by missing zones are skipped, so the row order follows the
                    // order of the pairs that were found.
                    foreach (object[] element in rowZone)
                    {
                        if (null != element)
                        {
                            dataGridZoneAssignments.Rows.Add(element);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer container, which holds the error provider, tooltip and binding
        /// source, and then the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GalaxyPartitionErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.GalaxyPartitionHelpProvider = new System.Windows.Forms.HelpProvider();
            this.dataGridZoneAssignments = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.ZoneName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZoneNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZoneType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Board = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GalaxyPartitionToolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.GalaxyTabControl = new System.Windows.Forms.TabControl();
            this.TabPageGeneral = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblPartitionNumber = new System.Windows.Forms.Label();
            this.txtPartitionNumber = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.GalaxyPartitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.TabPageTriggers = new System.Windows.Forms.TabPage();
            this.groupBoxTriggers = new System.Windows.Forms.GroupBox();
            this.TabPageZoneAssignments = new System.Windows.Forms.TabPage();
            this.TabPageStatus = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblModeStatus = new System.Windows.Forms.Label();
            this.txtModeStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyPartitionErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridZoneAssignments)).BeginInit();
            this.GalaxyTabControl.SuspendLayout();
            this.TabPageGeneral.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyPartitionBindingSource)).BeginInit();
            this.TabPageTriggers.SuspendLayout();
            this.TabPageZoneAssignments.SuspendLayout();
            this.TabPageStatus.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // GalaxyPartitionErrorProvider
            // 
            this.GalaxyPartitionErrorProvider.ContainerControl = this;
            // 
            // dataGridZoneAssignments
            // 
            this.dataGridZoneAssignments.AllowUserToAddRows = false;
            this.dataGridZoneAssignments.AllowUserToDeleteRows = false;
            this.dataGridZoneAssignments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridZoneAssignments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ZoneName,
            this.ZoneNumber,
            this.ZoneType,
            this.Board});
            this.dataGridZoneAssignments.ControlChanged = true;
            this.dataGridZoneAssignments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridZoneAssignments.InvalidValueText = null;
            this.dataGridZoneAssignments.Location = new System.Drawing.Point(3, 3);
            this.dataGridZoneAssignments.Name = "dataGridZoneAssignments";
            this.dataGridZoneAssignments.OutOfRangeErrorText = null;
            this.dataGridZoneAssignments.ReadOnly = true;
            this.GalaxyPartitionHelpProvider.SetShowHelp(this.dataGridZoneAssignments, true);
            this.dataGridZoneAssignments.Size = new System.Drawing.Size(443, 294);
            this.dataGridZoneAssignments.TabIndex = 2;
            // 
            // ZoneName
            // 
            this.ZoneName.HeaderText = "";
            this.ZoneName.Name = "ZoneName";
            this.ZoneName.ReadOnly = true;
            // 
            // ZoneNumber
            // 
            this.ZoneNumber.HeaderText = "";
            this.ZoneNumber.Name = "ZoneNumber";
            this.ZoneNumber.ReadOnly = true;
            // 
            // ZoneType
            // 
            this.ZoneType.HeaderText = "";
            this.ZoneType.Name = "ZoneType";
            this.ZoneType.ReadOnly = true;
            // 
            // Board
            // 
            this.Board.HeaderText = "";
            this.Board.Name = "Board";
            this.Board.ReadOnly = true;
            // 
            // GalaxyTabControl
            // 
            this.GalaxyTabControl.Controls.Add(this.TabPageGeneral);
            this.GalaxyTabControl.Controls.Add(this.TabPageTriggers);
            this.GalaxyTabControl.Controls.Add(this.TabPageZoneAssignments);
            this.GalaxyTabControl.Controls.Add(this.TabPageStatus);
            this.GalaxyTabControl.Location = new System.Drawing.Point(3, 3);
            this.GalaxyTabControl.Name = "GalaxyTabControl";
            this.GalaxyTabControl.SelectedIndex = 0;
            this.GalaxyTabControl.Size = new System.Drawing.Size(457, 326);
            this.GalaxyTabControl.TabIndex = 0;
            // 
            // TabPageGeneral
            // 
            this.TabPageGeneral.Controls.Add(this.tableLayoutPanel1);
            this.TabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.TabPageGeneral.Name = "TabPageGeneral";
            this.TabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageGeneral.Size = new System.Drawing.Size(449, 300);
            this.TabPageGeneral.TabIndex = 0;
            this.TabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblPartitionNumber, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtPartitionNumber, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 39);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(425, 32);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblPartitionNumber
            // 
            this.lblPartitionNumber.AutoSize = true;
            this.lblPartitionNumber.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblPartitionNumber.Location = new System.Drawing.Point(209, 0);
            this.lblPartitionNumber.Name = "lblPartitionNumber";
            this.lblPartitionNumber.Size = new System.Drawing.Size(0, 32);
            this.lblPartitionNumber.TabIndex = 0;
            this.lblPartitionNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtPartitionNumber
            // 
            this.txtPartitionNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyPartitionBindingSource, "GroupNumber", true));
            this.txtPartitionNumber.Location = new System.Drawing.Point(215, 3);
            this.txtPartitionNumber.Name = "txtPartitionNumber";
            this.txtPartitionNumber.ReadOnly = true;
            this.txtPartitionNumber.Size = new System.Drawing.Size(181, 20);
            this.txtPartitionNumber.TabIndex = 4;
            // 
            // GalaxyPartitionBindingSource
            // 
            this.GalaxyPartitionBindingSource.DataSource = typeof(BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePartition);
            // 
            // TabPageTriggers
            // 
            this.TabPageTriggers.Controls.Add(this.groupBoxTriggers);
            this.TabPageTriggers.Location = new System.Drawing.Point(4, 22);
            this.TabPageTriggers.Name = "TabPageTriggers";
            this.TabPageTriggers.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageTriggers.Size = new System.Drawing.Size(449, 300);
            this.TabPageTriggers.TabIndex = 2;
            this.TabPageTriggers.UseVisualStyleBackColor = true;
            // 
            // groupBoxTriggers
            // 
            this.groupBoxTriggers.Location = new System.Drawing.Point(6, 6);
            this.groupBoxTriggers.Name = "groupBoxTriggers";
            this.groupBoxTriggers.Size = new System.Drawing.Size(437, 278);
            this.groupBoxTriggers.TabIndex = 1;
            this.groupBoxTriggers.TabStop = false;
            // 
            // TabPageZoneAssignments
            // 
            this.TabPageZoneAssignments.Controls.Add(this.dataGridZoneAssignments);
            this.TabPageZoneAssignments.Location = new System.Drawing.Point(4, 22);
            this.TabPageZoneAssignments.Name = "TabPageZoneAssignments";
            this.TabPageZoneAssignments.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageZoneAssignments.Size = new System.Drawing.Size(449, 300);
            this.TabPageZoneAssignments.TabIndex = 3;
            this.TabPageZoneAssignments.UseVisualStyleBackColor = true;
            // 
            // TabPageStatus
            // 
            this.TabPageStatus.Controls.Add(this.tableLayoutPanel3);
            this.TabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.TabPageStatus.Name = "TabPageStatus";
            this.TabPageStatus.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageStatus.Size = new System.Drawing.Size(449, 300);
            this.TabPageStatus.TabIndex = 1;
            this.TabPageStatus.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.lblModeStatus, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.txtModeStatus, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(6, 16);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66611F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(437, 34);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // lblModeStatus
            // 
            this.lblModeStatus.AutoSize = true;
            this.lblModeStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblModeStatus.Location = new System.Drawing.Point(215, 0);
            this.lblModeStatus.Name = "lblModeStatus";
            this.lblModeStatus.Size = new System.Drawing.Size(0, 34);
            this.lblModeStatus.TabIndex = 0;
            this.lblModeStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtModeStatus
            // 
            this.txtModeStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyPartitionBindingSource, "ModeStatus", true));
            this.txtModeStatus.Location = new System.Drawing.Point(221, 3);
            this.txtModeStatus.Name = "txtModeStatus";
            this.txtModeStatus.Size = new System.Drawing.Size(209, 20);
            this.txtModeStatus.TabIndex = 11;
            // 
            // GalaxyPartitionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GalaxyTabControl);
            this.Name = "GalaxyPartitionEditor";
            this.Size = new System.Drawing.Size(482, 350);
            this.Load += new System.EventHandler(this.GalaxyPartitionEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyPartitionErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridZoneAssignments)).EndInit();
            this.GalaxyTabControl.ResumeLayout(false);
            this.TabPageGeneral.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyPartitionBindingSource)).EndInit();
            this.TabPageTriggers.ResumeLayout(false);
            this.TabPageZoneAssignments.ResumeLayout(false);
            this.TabPageStatus.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
