/*
 * Edits one kiosk object in a tabbed user control. The tabs hold the kiosk ID parts and side, a
 * schedule-to-landing-matrix grid, an operation-mode schedule grid, a clearance/schedule grid,
 * triggers and a status field. The host sets DataObject first; that binds the kiosk and fills the
 * three grids from its Container, one row per child map object, with the object kept in the row
 * Tag. Load then sets labels, looks up the parent floor and elevator system to fill names and ID
 * parts, and sets up triggers and the maintenance-mode check box. Add and remove buttons put child
 * objects into the container or take them out, flagging saved ones for deletion instead. On
 * Saving, checks on each grid and on the ID fields can cancel the save; otherwise picked cell
 * values are written back and the four ID parts are packed into one integer KioskIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Common.IxteRex;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using LanneDex.CrossFire.Client;
using System.Text.RegularExpressions;
using DataGridViewCell = System.Windows.Forms.DataGridViewCell;
using DataGridViewComboBoxCell = System.Windows.Forms.DataGridViewComboBoxCell;
using OperationModes = BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.OperationMode;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    /// <summary>
    /// Description of KioskEditor
    /// </summary>        
    public partial class BelreRenKioskEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        #region Class Variables
        /// <summary>
        /// The kiosk being edited, set through DataObject or TKCCUREKiosk. Load,
        /// InitializeControls, InitializeTriggersTab and Saving read it without a null check, so it
        /// must be assigned before the control loads.
        /// </summary>
        LanlaVelKiosk _lanlaVelKiosk = null;
        /// <summary>
        /// Static trace switch shared by all instances; its TraceVerbose value is passed to
        /// Trace.WriteLine together with each entry or error message.
        /// </summary>
        public static readonly TraceSwitch _tKKioskClientTraceSwitch = new TraceSwitch("BelreRenKioskEditor Integration", "BelreRenES Integration Trace switch");
        /// <summary>
        /// Static logger shared by all instances; the catch blocks of Load, InitializeControls,
        /// Saving and ClearErrors write their error entries through it.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        /// <summary>
        /// Index of the landing-matrix selection column in dataGridViewScheduleLandingMap, used by
        /// that grid's editing handler and by ValidateCleanBlankRows.
        /// </summary>
        private const Int32 DEFAULTLANDING_COLUMN = 0;
        /// <summary>
        /// Index of the schedule column. It is 1 in both the landing-map grid and the
        /// operation-mode grid, and both editing handlers compare the current column against it.
        /// </summary>
        private const Int32 SCHEDULE_COLUMN = 1;
        /// <summary>
        /// Trigger editor built in the constructor outside design mode and docked into
        /// groupBoxTriggers; InitializeTriggersTab sets its properties and constraints at load.
        /// </summary>
        private ActionControl _actioncontrolTriggers = null;
        /// <summary>
        /// Property names offered to the trigger editor; rebuilt on each InitializeTriggersTab call
        /// with CommunicationStatus as its only entry.
        /// </summary>
        private List<string> _listTriggerProperty;
        /// <summary>
        /// Check box owned by the parent form and found by name during Load; Saving copies its
        /// Checked state into the kiosk's MaintenanceMode, so the parent form must hold a control
        /// named checkBoxMaintenanceMode when Load runs.
        /// </summary>
        private System.Windows.Forms.CheckBox maintenanceModeCheckBox;

        /// <summary>
        /// Second accessor for the kiosk field; unlike the DataObject setter, setting it neither
        /// rebinds the binding source nor rebuilds the grids.
        /// </summary>
        public LanlaVelKiosk TKCCUREKiosk
        {
            get
            {
                return _lanlaVelKiosk;
            }
            set
            {
                _lanlaVelKiosk = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the KioskEditor
        /// </summary>
        public BelreRenKioskEditor()
        {
            // InitializeComponent must run first, because LayoutControl and the trigger setup
            // below use the controls it creates.
            InitializeComponent();
            txtStatus.LiveData = true;
            // LayoutControl sets the selection columns' object types and fills the operation-mode
            // combo before any DataObject assignment adds rows.
            LayoutControl();
            // The trigger editor is built only when not in design mode; InitializeTriggersTab
            // later configures it, so it has to exist before Load.
            if (!(this.DesignMode))
            {
                this._actioncontrolTriggers = new ActionControl();
                this._actioncontrolTriggers.Dock = System.Windows.Forms.DockStyle.Fill;
                this._actioncontrolTriggers.ActionFilterType = ActionFilterTypes.All;
                this._actioncontrolTriggers.EnablePropertyValueColumns = true;
                this._actioncontrolTriggers.Resettable = false;
                // The designer leaves groupBoxTriggers empty, so this editor becomes its only
                // child and, docked to fill, takes up the whole Triggers tab group box.
                this.groupBoxTriggers.Controls.Add(this._actioncontrolTriggers);
            }
        }
        #endregion

        #region ISupportedCommonTabs implementation

        /// <summary>
        /// Get Common Tabs or State Images
        /// </summary>
        public ICommonTab[] CommonTabs
        {
            get
            {
                // A new array holding a new StateImagesPage is built on each read, so two reads
                // give two distinct page objects.
                return new ICommonTab[] { new StateImagesPage() };
            }
        }

        #endregion

        /// <summary>
        /// Get property to get TabPages from control
        /// </summary>
        public TabControl CrossfireControlTabControl
        {
            // Exposes the designer's tab control so the host form can reach its tab pages.
            get { return tabControlKiosk; }
        }

        /// <summary>
        /// Sets up the three grids once, from the constructor. Each selection column gets the
        /// object type its picker lists and the ExecutorList dialog, and each grid uses full-row
        /// select with edit-on-enter so a click opens the editor at once. The four operation-mode
        /// strings added here are the exact texts that IntializeOpModeScheduleGrid writes into
        /// cells and Saving compares against, so the combo items and both mappings must use the
        /// same resources.
        /// </summary>
        private void LayoutControl()
        {
            // Setup the selection controls
            this.selectionControlDoorName.EnableGroupButton = false;
            // Group selection is turned off on both single-value pickers on top of the designer
            // settings, so only single objects can be chosen.
            this.selectionControlDoorName.GroupsEnabled = false;
            this.selectionControlDefaultLandingMatrix.EnableGroupButton = false;
            this.selectionControlDefaultLandingMatrix.GroupsEnabled = false;

            //setup Schedule/Landing Single row grid
            dataGridViewScheduleLandingMap.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewScheduleLandingMap.EditMode = DataGridViewEditMode.EditOnEnter;
            // Column 1 lists TimeSpec schedules and column 0 lists landing matrices; the save loop
            // later reads an ID from the ObjectKey on each picked item.
            ColumnSchedule.ObjectType = typeof(TimeSpec);
            ColumnLandingIndex.ObjectType = typeof(BelreRenESDefaultLandingMatrix);
            //Setting Selection control Type as Executor List
            ColumnSchedule.DialogType = SelectionControlType.ExecutorList;
            ColumnLandingIndex.DialogType = SelectionControlType.ExecutorList;  
            // Setup Schedule Operation Mode Grid
            dataGridViewOpModeSchedule.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewOpModeSchedule.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGridViewScheduleSelectionColumn.ObjectType = typeof(TimeSpec);
            //Setting Selection control Type as Executor List
            dataGridViewScheduleSelectionColumn.DialogType = SelectionControlType.ExecutorList;
            // The order here sets only the drop-down order; loading and saving map by text, not by
            // index.
            dataGridViewOpModeComboBox.Items.Add(Properties.Resources.PinEntrySleepModeDisabled);            
            dataGridViewOpModeComboBox.Items.Add(Properties.Resources.PinEnableSleepDisabledMode);
            dataGridViewOpModeComboBox.Items.Add(Properties.Resources.PinDisableSleepEnabledMode);
            dataGridViewOpModeComboBox.Items.Add(Properties.Resources.PinEntrySleepModeEnabled);

            // Set up Clearance Map grid control
            dataGridViewClearances.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewClearances.EditMode = DataGridViewEditMode.EditOnEnter;
            // In the clearance grid, column 0 picks Clearance objects and column 1 picks TimeSpec
            // schedules, matching the cell indexes that ValidateClearanceMapCleanBlankRows and
            // SaveClearanceMap read.
            dataGridViewClearanceMapSelectionColumn.ObjectType = typeof(Clearance);
            dataGridViewClearanceMapSelectionColumn.DialogType = SelectionControlType.ExecutorList;
            dataGridViewClearanceMapSelectionColumn.EnableGroupButton = false;
            dataGridColumnScheduleClearance.ObjectType = typeof(TimeSpec);
            //Setting Selection control Type as Executor List
            dataGridColumnScheduleClearance.DialogType = SelectionControlType.ExecutorList;

        }
        /// <summary>
        /// Save Handler for Clearance Map
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>        
        private void SaveClearanceMap(object sender, SaveObjectEventArgs args)
        {
            // Called from Saving after the operation-mode rows are written. Validation runs first;
            // if it sets Cancel, nothing is written back. Rows are then walked from last to first,
            // so removing a row does not shift the indexes still to be visited.
            ValidateClearanceMapCleanBlankRows(sender, args);

            if (args.CancelArgs.Cancel)
                return;
            for (int rowCount = dataGridViewClearances.Rows.Count; rowCount > 0; rowCount--)
            {
                // The row Tag holds the map object put there by IntializeClearanceMapGrid or
                // ClearanceMapbtnAdd, and the cast expects every row to carry one.
                DataGridViewRow clearanceMapRow = this.dataGridViewClearances.Rows[rowCount - 1];
                TKDecClearanceMapObject clearanceMapObject = (TKDecClearanceMapObject)clearanceMapRow.Tag;

                // Cell 0 holds the clearance. A ListViewItem means the user picked a value in this
                // session, and the first value of its Tag ObjectKey becomes ClearanceObjectID. An
                // ObjectKey means the loaded value is unchanged, so the object keeps its stored
                // ID.
                if ((clearanceMapRow.Cells[0] as DataGridViewSelectionCell) is DataGridViewSelectionCell selectionCell)
                {
                    if (selectionCell.Value is ListViewItem selectedClearance)
                    {
                        ObjectKey selectedClearanceKey = selectedClearance.Tag as ObjectKey;
                        if (selectedClearanceKey != null)
                        {
                            clearanceMapObject.ClearanceObjectID = (int)selectedClearanceKey.Values[0];
                        }
                    }
                    else if (!(selectionCell.Value is ObjectKey))
                    {
                        //Check for the user canceling the selection process.
                        this.dataGridViewClearances.Rows.Remove(clearanceMapRow);
                        // Removing both the row and the object keeps the grid and the container in
                        // step. Validation has already rejected null and blank text, so only other
                        // value types reach this branch.
                        this.DataObject.Container.Remove(clearanceMapObject);
                    }
                }


                // The schedule cell is handled the same way and writes ScheduleID. The
                // DataGridView check skips a row that the clearance branch above has just removed,
                // so no row is removed twice.
                if ((clearanceMapRow.Cells[1] as DataGridViewSelectionCell) is DataGridViewSelectionCell scheduleCell)
                {
                    if (scheduleCell.Value is ListViewItem selectedClearance)
                    {
                        ObjectKey selectedClearanceKey = selectedClearance.Tag as ObjectKey;
                        if (selectedClearanceKey != null)
                        {
                            clearanceMapObject.ScheduleID = (int)selectedClearanceKey.Values[0];
                        }
                    }
                    else if (!(scheduleCell.Value is ObjectKey) && clearanceMapRow.DataGridView != null)
                    {
                        //Check for the user canceling the selection process.
                        this.dataGridViewClearances.Rows.Remove(clearanceMapRow);
                        this.DataObject.Container.Remove(clearanceMapObject);
                    }
                }
            }
        }

        /// <summary>
        /// Marks rows that lack a clearance or schedule, or that repeat another row's pair, with an
        /// error text and sets Cancel; it never removes rows. A cell counts as blank when it is
        /// null, the empty string or the text "[Not Available]". Every row is checked before
        /// returning, so each faulty row gets its own mark.
        /// </summary>
        private void ValidateClearanceMapCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            if (dataGridViewClearances.Rows.Count == 0)
                return;
            System.Windows.Forms.DataGridViewRowCollection rows;

            rows = this.dataGridViewClearances.Rows;

            for (int rowCount = rows.Count; rowCount > 0; rowCount--)
            {
                DataGridViewRow currentRow = rows[rowCount - 1];
                // A later check on the same row overwrites ErrorText with the same resource text,
                // so a row shows one message however many checks it fails.
                if (currentRow.Cells[0].Value == null || (currentRow.Cells[0].Value as String) == "[Not Available]" || (currentRow.Cells[0].Value as String) == "")
                {
                    currentRow.ErrorText = Properties.Resources.TK_UnfinishedItemsClearanceMap;
                    args.CancelArgs.Cancel = true;
                }
                if (currentRow.Cells[1].Value == null || (currentRow.Cells[1].Value as String) == "[Not Available]" || (currentRow.Cells[1].Value as String) == "")
                {
                    currentRow.ErrorText = Properties.Resources.TK_UnfinishedItemsClearanceMap;
                    args.CancelArgs.Cancel = true;
                }

                // Counts rows whose picked clearance and schedule IDs both match this row's, the
                // row itself included, so a count above 1 means a duplicate. Example: rows A
                // (clearance 4, schedule 9), B (4, 9) and C (4, 2) give a count of 2 for A and for
                // B, so both are marked, while C counts 1.
                int count = 0;
                DataGridViewSelectionCell clearanceCell = currentRow.Cells[0] as DataGridViewSelectionCell;
                DataGridViewSelectionCell scheduleCell = currentRow.Cells[1] as DataGridViewSelectionCell;

                if (clearanceCell != null && scheduleCell != null)
                {

                    // These stay 0 unless the cell holds a ListViewItem whose Tag is an ObjectKey,
                    // so rows still holding a loaded ObjectKey are not matched by their stored
                    // IDs.
                    int clearanceID = 0;
                    int scheduleID = 0;
                    ListViewItem selectedClearance = clearanceCell.Value as ListViewItem;
                    ListViewItem schedule = scheduleCell.Value as ListViewItem;
                    if (selectedClearance != null)
                    {


                        ObjectKey selectedClearanceKey = selectedClearance.Tag as ObjectKey;
                        if (selectedClearanceKey != null)
                        {
                            clearanceID = (int)selectedClearanceKey.Values[0];
                        }
                    }
                    if (schedule != null)
                    {
                        ObjectKey scheduleKey = schedule.Tag as ObjectKey;
                        if (scheduleKey != null)
                        {
                            scheduleID = (int)scheduleKey.Values[0];
                        }
                    }
                    // to check whether clearance and schedule is repeated or not

                    foreach (DataGridViewRow row in dataGridViewClearances.Rows)
                    {
                        // The inner scan reads only cells that hold a ListViewItem with an
                        // ObjectKey Tag; any other row adds nothing to count.
                        DataGridViewSelectionCell clearanceRow = row.Cells[0] as DataGridViewSelectionCell;
                        DataGridViewSelectionCell scheduleRow = row.Cells[1] as DataGridViewSelectionCell;
                        if (clearanceRow != null && scheduleRow != null)
                        {
                            ListViewItem selectedClearanceCell = clearanceRow.Value as ListViewItem;
                            ListViewItem scheduleCellItem = scheduleRow.Value as ListViewItem;
                            if (selectedClearanceCell != null && scheduleCellItem != null)
                            {


                                ObjectKey selectedClearanceKey = selectedClearanceCell.Tag as ObjectKey;
                                ObjectKey scheduleKey = scheduleCellItem.Tag as ObjectKey;
                                if (selectedClearanceKey != null && scheduleKey != null)
                                {
                                    int selectedClearanceID = (int)selectedClearanceKey.Values[0];
                                    int selScheduleID = (int)scheduleKey.Values[0];
                                    if (selectedClearanceID == clearanceID && selScheduleID == scheduleID)
                                    {
                                        count++;
                                    }
                                }

                            }
                        }
                    }

                    if (count > 1)
                    {
                        currentRow.ErrorText = Properties.Resources.TK_UnfinishedItemsClearanceMap;
                        args.CancelArgs.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Initialize Triggers Tab
        /// </summary>
        private void InitializeTriggersTab()
        {
            // Called from Load after InitializeControls. The trigger editor is limited to
            // CommunicationStatus as its property and to ActivateEvent actions filtered by
            // controller. Any exception is swallowed, leaving the Triggers tab with whatever
            // settings were applied before the failure.
            try
            {
                this._listTriggerProperty = new List<string>();
                this._listTriggerProperty.Add(Properties.Resources.CommunicationStatus);

                // Population the available properties in the actioncontrol.
                this._actioncontrolTriggers.ValidProperties = this._listTriggerProperty;

                string whereClause;
                object[] whereArgs;
                // A new kiosk has no ObjectID yet, so only events with no controller (0 or NULL)
                // are offered. A saved kiosk also gets events whose ControllerID equals its
                // ObjectID, passed as the single ? argument.
                if (this._lanlaVelKiosk.State == ObjectState.New)
                {
                    whereClause = @"Template = 0 AND (ControllerID = 0 OR ControllerID IS NULL)";
                    whereArgs = new object[0];
                }
                else
                {
                    whereClause = "Template = 0 AND (ControllerID = ? OR ControllerID IS NULL OR ControllerID = 0)";
                    whereArgs = new object[] { this._lanlaVelKiosk.ObjectID };
                }

                this._actioncontrolTriggers.AddActionConstraint(typeof(ActivateEvent), true, whereClause, whereArgs, false);
            }
            catch (Exception)
            {

            }
        }

        #region Control Event Handling support

        /// <summary>
        /// Runs when the control first loads, after the host has set DataObject. Any exception
        /// thrown in this body is logged and ends the method early. For example, a failure during
        /// the permission check leaves the maintenance check box as the parent form set it.
        /// </summary>
        void BelreRenKioskEditor_Load(object sender, System.EventArgs e)
        {
            try
            {
                // InitializeControls and InitializeTriggersTab both read _lanlaVelKiosk, so
                // DataObject must be assigned before the control loads.
                InitializeControls();
                InitializeTriggersTab();

                // Add CellEditing Handlers for the datagridview                
                this.dataGridViewScheduleLandingMap.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridViewScheduleLandingMap_EditingControlShowing);
                // Together with the line above, these hooks set up each grid's picker when a cell
                // enters edit mode. They are attached here in Load, once per load.
                this.dataGridViewOpModeSchedule.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridViewOpModeSchedule_EditingControlShowing);
                this.dataGridViewClearances.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewClearances_EditingControlShowing);

                // Set UI state
                if (this.dataGridViewScheduleLandingMap.Rows.Count > 0)
                {
                    // The remove button starts enabled only when IntializeGrid loaded at least one
                    // landing row.
                    this.toolStripButtonRemoveScheduleLanding.Enabled = true;
                }
                else
                {
                    toolStripButtonRemoveScheduleLanding.Enabled = false;
                }
                // Rights are checked against the kiosk client component's type name and the
                // kiosk's key. The operator must hold both the maintenance-on and the
                // maintenance-off menu rights for the check box to be enabled.
                var kioskCC = ClientComponentsManager.GetComponent(typeof(LanlaVelKiosk));
                if (ClientComponentsManager.TheCurrentOperator.CanDo
                    (kioskCC.GetType().ToString(), MaintenanceModeOnExecutor.MenuID, _lanlaVelKiosk.ObjectKey) &&
                    ClientComponentsManager.TheCurrentOperator.CanDo(kioskCC.GetType().ToString(), MaintenanceModeOffExecutor.MenuID, _lanlaVelKiosk.ObjectKey)
                   )
                {
                    // The check box belongs to the parent form and is found by name. In both
                    // branches it shows the kiosk's MaintenanceMode, and Saving copies it back.
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
                    if (maintenanceModeCheckBox != null)
                    {
                        MaintenanceModeUtilities.EnableCheckBox(maintenanceModeCheckBox);
                        maintenanceModeCheckBox.Checked = this._lanlaVelKiosk.MaintenanceMode;
                    }
                }
                else
                {
                    // Without both rights the check box is disabled but still shows the kiosk's
                    // current mode.
                    maintenanceModeCheckBox = this.ParentForm.Controls["checkBoxMaintenanceMode"] as System.Windows.Forms.CheckBox;
                    MaintenanceModeUtilities.DisableCheckBox(maintenanceModeCheckBox);
                    if (maintenanceModeCheckBox != null)
                        maintenanceModeCheckBox.Checked = this._lanlaVelKiosk.MaintenanceMode;
                }

            }
            catch (Exception ex)
            {
                // The error goes to the event log through _errorHandler and to trace output;
                // nothing is shown to the user.
                string error = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenKioskEditor.BelreRenKioskEditor_Load().  Exception Details: {0}",
                                              ex.Message);
                _errorHandler.WriteLogEntry(error, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_tKKioskClientTraceSwitch.TraceVerbose, error);
            }
        }
        /// <summary>
        /// Initialize Operatin Mode Schedule Group
        /// </summary>
        private void IntializeOpModeScheduleGrid()
        {
            // Called from the DataObject setter. Clearing first makes a second DataObject
            // assignment rebuild the rows instead of adding to them.
            this.dataGridViewOpModeSchedule.Rows.Clear();
            foreach (IDataServiceObject c in this.DataObject.Container)
            {
                // Only operation-mode map children of the kiosk's container become rows here; the
                // other two grid builders pick out their own child types.
                if (c is TKESDECOperationModeScheduleMap)
                {
                    TKESDECOperationModeScheduleMap operationScheduleObject = c as TKESDECOperationModeScheduleMap;
                    // The object is stored in the Tag before the cells are filled, so delete and
                    // save code can always get from a row back to its object.
                    int index = this.dataGridViewOpModeSchedule.Rows.Add();
                    this.dataGridViewOpModeSchedule.Rows[index].Tag = operationScheduleObject;
                    DataGridViewCell comboCell = this.dataGridViewOpModeSchedule.Rows[index].Cells[0];
                    if (comboCell != null)
                    {
                        // The stored OperationModeID is turned back into the display text the
                        // combo column lists. Example: an object whose ID equals
                        // OperationModes.PinEntrySleepModeEnabled gets the
                        // PinEntrySleepModeEnabled resource text. An ID matching none of the four
                        // leaves the cell null, which the blank check in
                        // ValidateOperationModeScheduleCleanBlankRows then reports at save.
                        if(operationScheduleObject.OperationModeID == (int)OperationModes.PinEntrySleepModeDisabled)
                        {
                            comboCell.Value = Properties.Resources.PinEntrySleepModeDisabled;
                        }
                        else if(operationScheduleObject.OperationModeID == (int)OperationModes.PinEnableSleepDisabledMode)
                        {
                            comboCell.Value = Properties.Resources.PinEnableSleepDisabledMode;
                        }
                        else if(operationScheduleObject.OperationModeID == (int)OperationModes.PinDisableSleepEnabledMode)
                        {
                            comboCell.Value = Properties.Resources.PinDisableSleepEnabledMode;
                        }
                        else if(operationScheduleObject.OperationModeID == (int)OperationModes.PinEntrySleepModeEnabled)
                        {
                            comboCell.Value = Properties.Resources.PinEntrySleepModeEnabled;
                        }
                    }
                    DataGridViewSelectionCell selectCell = this.dataGridViewOpModeSchedule.Rows[index].Cells[1] as DataGridViewSelectionCell;
                    if (selectCell != null)
                    {
                        // Loaded rows hold an ObjectKey, while cells the user picks hold a
                        // ListViewItem. The save loop reads only ListViewItem values.
                        selectCell.Value = new ObjectKey(typeof(TimeSpec), operationScheduleObject.ScheduleID);
                    }
                }
            }
        }

        #region Edit Handling support

        /// <summary>
        /// Edit Event handler for the Operation Mode 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewOpModeSchedule_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            // Entering edit mode clears the error text left on the row by the last failed
            // validation.
            if (this.dataGridViewOpModeSchedule.CurrentRow != null)
            {
                this.dataGridViewOpModeSchedule.CurrentRow.ErrorText = string.Empty;
            }

            // Only the schedule column has a picker. Column 0 is a combo box column whose editing
            // control is not a SelectionControl, so the cast below runs only for column 1.
            if (this.dataGridViewOpModeSchedule.CurrentCell.ColumnIndex == SCHEDULE_COLUMN)
            {
                SelectionControl selectionControl = (SelectionControl)e.Control;

                selectionControl.ObjectsEnabled = true;
                selectionControl.EnableObjectsButton = true;
                selectionControl.EnableGroupButton = false;
                selectionControl.GroupsEnabled = false;
                selectionControl.EnableGroupToolbar = true;

                // On accept, scheduleSelectionControl_AcceptHandler copies the picker's ObjectKey
                // into the Tag of the grid's current cell.
                selectionControl.AcceptHandler += new EventHandler(scheduleSelectionControl_AcceptHandler);
            }
            
        }

        /// <summary>
        /// Edit Event handler for the Schedule Landing Matrix 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dataGridViewScheduleLandingMap_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Both columns of this grid are selection columns, so the editing control is cast
            // without first checking the column. CurrentRow is used without a null check while a
            // cell is being edited.
            this.dataGridViewScheduleLandingMap.CurrentRow.ErrorText = string.Empty;

            SelectionControl selectionControl = (SelectionControl)e.Control;

            if (selectionControl != null)
            {
                // Column 0 picks landing matrices and sends acceptance to
                // LandingMatrixSelection_AcceptHandler; column 1 picks schedules and uses the
                // shared schedule handler.
                if (this.dataGridViewScheduleLandingMap.CurrentCell.ColumnIndex == DEFAULTLANDING_COLUMN)
                {
                    selectionControl.ObjectsEnabled = true;
                    selectionControl.EnableObjectsButton = true;
                    selectionControl.EnableGroupButton = false;
                    selectionControl.GroupsEnabled = false;
                    selectionControl.EnableGroupToolbar = true;

                    selectionControl.AcceptHandler += new EventHandler(LandingMatrixSelection_AcceptHandler);
                }
                if (this.dataGridViewScheduleLandingMap.CurrentCell.ColumnIndex == SCHEDULE_COLUMN)
                {
                    selectionControl.ObjectsEnabled = true;
                    selectionControl.EnableObjectsButton = true;
                    selectionControl.EnableGroupButton = false;
                    selectionControl.GroupsEnabled = false;
                    selectionControl.EnableGroupToolbar = true;

                    selectionControl.AcceptHandler += new EventHandler(scheduleSelectionControl_AcceptHandler);
                }
            }
        }

        /// <summary>
        /// Edit Event handler for the Clearance Map 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dataGridViewClearances_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Clears the row's validation message before editing starts.
            if (this.dataGridViewClearances.CurrentRow != null)
            {
                this.dataGridViewClearances.CurrentRow.ErrorText = string.Empty;
            }

            if (this.dataGridViewClearances.CurrentCell.ColumnIndex == 1 || 
                this.dataGridViewClearances.CurrentCell.ColumnIndex == 2)
            {
                SelectionControl selectionControl = (SelectionControl)e.Control;

                if (selectionControl != null)
                {
                    selectionControl.ObjectsEnabled = true;
                    selectionControl.EnableObjectsButton = true;
                    selectionControl.EnableGroupButton = false;
                    selectionControl.GroupsEnabled = false;
                    selectionControl.EnableGroupToolbar = true;

                    selectionControl.AcceptHandler += new EventHandler(ClearanceMap_AcceptHandler);
                }
            }
        }

        /// <summary>
        /// Handle Clearance Map Accept handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ClearanceMap_AcceptHandler(object sender, EventArgs e)
        {
            // The sender is either the SelectionControl itself or its inner TextBox, whose Parent
            // is then the picker. When neither resolves, nothing is stored.
            SelectionControl selectionControl = null;
            ObjectKey selectionValue = null;
            if (sender is SelectionControl)
            {
                selectionControl = sender as SelectionControl;
            }
            else
            {
                System.Windows.Forms.TextBox txtBox = sender as System.Windows.Forms.TextBox;
                if (txtBox != null)
                    selectionControl = txtBox.Parent as SelectionControl;
            }
            if (selectionControl != null)
            {
                // The picker's Value is kept only when it is an ObjectKey; otherwise null is
                // written. The target is the current cell of the grid hosting the picker.
                selectionValue = selectionControl.Value as ObjectKey;
                LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView mainGridView = selectionControl.EditingControlDataGridView as LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView;
                if (mainGridView != null)
                    mainGridView.CurrentCell.Tag = selectionValue;
            }
        }
        /// <summary>
        /// Handle Landing Matrix Accept handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LandingMatrixSelection_AcceptHandler(object sender, EventArgs e)
        {
            // Finds the picker the same way as ClearanceMap_AcceptHandler but without null checks,
            // and writes to the landing grid directly instead of to the grid hosting the picker.
            SelectionControl selectionControl;
            if (sender is SelectionControl)
            {
                selectionControl = sender as SelectionControl;
            }
            else
            {
                selectionControl = (sender as System.Windows.Forms.TextBox).Parent as SelectionControl;
            }

            ObjectKey selectionValue = selectionControl.Value as ObjectKey;
            this.dataGridViewScheduleLandingMap.CurrentCell.Tag = selectionValue;
        }

        /// <summary>
        /// Handle Schedule Accept handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void scheduleSelectionControl_AcceptHandler(object sender, EventArgs e)
        {
            // Shared by the operation-mode grid and the landing grid, so the target cell is found
            // through the picker's EditingControlDataGridView rather than a fixed grid.
            SelectionControl selectionControl;

            if (sender is SelectionControl)
            {
                selectionControl = sender as SelectionControl;
            }
            else
            {
                selectionControl = (sender as System.Windows.Forms.TextBox).Parent as SelectionControl;
            }

            ObjectKey selectionValue = selectionControl.Value as ObjectKey;
            (selectionControl.EditingControlDataGridView as LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView).CurrentCell.Tag = selectionValue;
        }
        #endregion

        /// <summary>
        /// Remove Landing On click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void toolStripButtonRemoveScheduleLanding_Click(object sender, System.EventArgs e)
        {
            // Nothing happens when no row is selected.
            if (dataGridViewScheduleLandingMap.SelectedRows.Count == 0)
                return;
            foreach (DataGridViewRow row in this.dataGridViewScheduleLandingMap.SelectedRows)
            {
                // Each removed row's map object leaves in one of two ways. An object already saved
                // (state not New) stays in the container flagged MarkForDeletion; a new object is
                // simply removed from the container.
                BelreRenESLandingMatrixScheduleMap landingMatrixScheduleMapTemp = row.Tag as BelreRenESLandingMatrixScheduleMap;

                //mark for deletion only if entry has been saved in database
                if (row.Tag != null && landingMatrixScheduleMapTemp.State != ObjectState.New)
                {
                    landingMatrixScheduleMapTemp.MarkForDeletion = true;
                }
                else
                {
                    DataObject.Container.Remove(landingMatrixScheduleMapTemp);
                }
                // The row leaves the grid in both cases, so the grid shows only rows that will
                // still exist after saving.
                this.dataGridViewScheduleLandingMap.Rows.Remove(row);
            }

            //Change the Remove button state base on Grid Row
            if (this.dataGridViewScheduleLandingMap.Rows.Count > 0)
            {
                // Remove stays enabled only while rows remain.
                this.toolStripButtonRemoveScheduleLanding.Enabled = true;
            }
            else
            {
                this.toolStripButtonRemoveScheduleLanding.Enabled = false;
            }
        }

        /// <summary>
        /// Add Landing on click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void toolStripButtonAddScheduleLanding_Click(object sender, System.EventArgs e)
        {
            // At most seven schedule/landing rows are allowed, and at seven the click does
            // nothing. Example: with 6 rows a click adds the seventh, and the next click is
            // ignored.
            if (this.dataGridViewScheduleLandingMap.Rows.Count < 7)
            {
                // The map object is created through the server connection and added to the kiosk's
                // container before its row exists, so a later remove or blank-row cleanup can take
                // it out again. Its cells start empty until the user picks values.
                BelreRenESLandingMatrixScheduleMap landingMatrixScheduleMapTemp = (BelreRenESLandingMatrixScheduleMap)ClientServerConnection.Instance.CreateObject(typeof(BelreRenESLandingMatrixScheduleMap));
                DataObject.Container.Add(landingMatrixScheduleMapTemp);                
                int index = this.dataGridViewScheduleLandingMap.Rows.Add();
                this.dataGridViewScheduleLandingMap.Rows[index].Tag = landingMatrixScheduleMapTemp;
                if (this.dataGridViewScheduleLandingMap.Rows.Count > 0)
                {
                    this.toolStripButtonRemoveScheduleLanding.Enabled = true;
                }
                else
                {
                    toolStripButtonRemoveScheduleLanding.Enabled = false;
                }
            }        
        }

        /// <summary>
        /// Add Clearance Map on click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearanceMapbtnAdd_Click(object sender, System.EventArgs e)
        {
            // Unlike the landing grid, the clearance grid has no row limit. The new object goes
            // into the container and into the row Tag, which SaveClearanceMap later casts back.
            TKDecClearanceMapObject tkClearanceMapObject = ClientServerConnection.Instance.CreateObject(typeof(TKDecClearanceMapObject)) as TKDecClearanceMapObject;
            DataObject.Container.Add(tkClearanceMapObject);
            int index = this.dataGridViewClearances.Rows.Add();
            this.dataGridViewClearances.Rows[index].Tag = tkClearanceMapObject;
            if (this.dataGridViewClearances.Rows.Count > 0)
            {
                this.ClearanceMapbtnRemove.Enabled = true;
            }
            else
            {
                this.ClearanceMapbtnRemove.Enabled = false;
            }
        }
        /// <summary>
        /// Remove Clearance Map on click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearanceMapbtnRemove_Click(object sender, System.EventArgs e)
        {
            // Returns early only when the grid is empty; with rows but no selection the loop below
            // just does nothing.
            if (this.dataGridViewClearances.Rows.Count == 0)
                return;
            foreach (DataGridViewRow row in this.dataGridViewClearances.SelectedRows)
            {
                // Same rule as for landing rows: saved objects are flagged MarkForDeletion and
                // stay in the container, and new ones are removed from it.
                TKDecClearanceMapObject tkClearanceMapObjectTemp = row.Tag as TKDecClearanceMapObject;

                //mark for deletion only if entry has been saved in database
                if (tkClearanceMapObjectTemp != null && row.Tag != null && tkClearanceMapObjectTemp.State != ObjectState.New)
                {
                    tkClearanceMapObjectTemp.MarkForDeletion = true;
                }
                else
                {
                    DataObject.Container.Remove(tkClearanceMapObjectTemp);
                }
                this.dataGridViewClearances.Rows.Remove(row);
            }

            //Change the Remove button state base on Grid Row
            if (this.dataGridViewClearances.Rows.Count > 0)
            {
                this.ClearanceMapbtnRemove.Enabled = true;
            }
            else
            {
                this.ClearanceMapbtnRemove.Enabled = false;
            }
        }

        #endregion

        /// <summary>
        /// Handle initialization of the controls
        /// </summary>
        private void InitializeControls()
        {
            // Called first from Load. Fills labels and headers from resources, hides the parent
            // form's enabled check box, and fills the ID fields through SetElevatorLandingName and
            // SetKioskID, in that order. Any exception is logged and the remaining steps are
            // skipped.
            try
            {

                // Once a kiosk is saved, its index field and side can no longer be edited; only a
                // new kiosk lets the user set them.
                if (this._lanlaVelKiosk.State != ObjectState.New)
                {
                    txtKioskID3.Enabled = false;
                    cmbSide.Enabled = false;

                }


                //set the GUID of the device when the state is new
                if (this._lanlaVelKiosk.State == ObjectState.New)
                {
                    // For a new kiosk, the parent floor is looked up by ParentObjectID and its
                    // ElevatorGUID becomes the kiosk's DeviceGUID. If the floor is not found,
                    // DeviceGUID is left as it was.
                    int parentID = _lanlaVelKiosk.ParentObjectID;
                    string whereClause = "ObjectID = ?";
                    object[] args = { parentID };

                    var foundObject = ClientServerConnection.Instance.FindObject(typeof(LanlaVelFloor), whereClause, args);
                    LanlaVelFloor lanlaVelFloor = foundObject as LanlaVelFloor;

                    if (lanlaVelFloor != null)
                    {
                        this._lanlaVelKiosk.DeviceGUID = lanlaVelFloor.ElevatorGUID;
                    }
                }

                Trace.WriteLine(_tKKioskClientTraceSwitch.TraceVerbose,
                                string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenKioskEditor.InitializeControls()"));

                // Setup Display properties
                lblElevatorSystemID.Text = Properties.Resources.TK_Floor_lblElevatorSystem;
                lblStatus.Text = Properties.Resources.TK_lblOnlineStatus;
                lblLandingID.Text = Properties.Resources.TK_lblLandingName;
                lblGroupID.Text = Properties.Resources.TK_lblGroup;
                lblLandingIndex.Text = Properties.Resources.TK_lblLanding;
                lblFloorIndex.Text = Properties.Resources.TK_lblFloorIndex;
                lblSide.Text = Properties.Resources.TK_KioskIDSide;
                ColumnLandingIndex.HeaderText = Properties.Resources.TK_LandingMatrixHeader;
                ColumnSchedule.HeaderText = Properties.Resources.TK_ScheduleHeaderText;
                groupBoxKioskID.Text = Properties.Resources.TK_lblKioskID;
                lblDefaultLandingMatrix.Text = Properties.Resources.TK_lblDefaultLandingMatrix;


                tabPageGeneral.Text = Properties.Resources.TK_TAB_General;
                tabPageStatus.Text = Properties.Resources.TK_Status;
                tabTriggerPage.Text = Properties.Resources.TK_Triggers;
                groupBoxScheduleLandingMap.Text = Properties.Resources.TK_Schedules;
                tabPageScheduledMode.Text = Properties.Resources.OperationModes;

                tabPageClearanceMap.Text = Properties.Resources.TK_TAB_Clearances;
                dataGridViewClearanceMapSelectionColumn.HeaderText = Properties.Resources.TK_ClearancesColumnHeader;
                dataGridColumnScheduleClearance.HeaderText = Properties.Resources.TK_Schedule;

                lblDoorName.Text = Properties.Resources.TK_DoorName;
                             
                // The enabled check box on the parent form is found by name and hidden; Behavior
                // also reports EnabledCheckBoxEnabled as false.
                ParentForm.Controls["enabledCheckBox"].Visible = false;
                //side drop down                
                cmbSide.Items.Add(Properties.Resources.TK_Kiosk_Front);
                // The side options are the two resource strings; SetKioskSide maps the chosen text
                // back to a side value by substring.
                cmbSide.Items.Add(Properties.Resources.TK_Kiosk_Rear);
                //ToolTips
                TKKiosktoolTip.SetToolTip(txtKioskID3, Properties.Resources.TK_KioskIDTextBox);
                TKKiosktoolTip.SetToolTip(cmbSide, Properties.Resources.TK_KioskIDTextBox);
                TKKiosktoolTip.SetToolTip(selectionControlDoorName, Properties.Resources.TK_DoorNameToolTipText);
                TKKiosktoolTip.SetToolTip(selectionControlDefaultLandingMatrix, Properties.Resources.TK_SelectDefaultLandingMatrix);

                // SetElevatorLandingName fills txtKioskID1 and txtKioskID2 from the floor and
                // elevator system. SetKioskID then overwrites them from the stored KioskIndex when
                // the server returns the kiosk. A DataServiceException rethrown by either call
                // reaches the catch below, and one from the first call means SetKioskID does not
                // run.
                SetElevatorLandingName();
                SetKioskID();
               
            }
            catch (Exception ex)
            {
                string error = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenKioskEditor.InitializeControls().  Exception Details: {0}",
                                              ex.Message);
                _errorHandler.WriteLogEntry(error, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_tKKioskClientTraceSwitch.TraceVerbose, error);
            }
        }


        /// <summary>
        /// Looks up the elevator system by object ID and shows its name and its GroupID, the group
        /// being the first of the four kiosk ID parts. A DataServiceException goes back to the
        /// caller; any other exception is swallowed and leaves the fields unchanged.
        /// </summary>
        private void SetElevatorSystemName(int DeviceID)
        {

            try
            {
                string whereClause = "ObjectID = ?";
                object[] parameters = { DeviceID };

                // get the ES object from server 
                LanlaVelES ESes = ClientServerConnection.Instance.FindObject(typeof(LanlaVelES),
                                                         whereClause, parameters) as LanlaVelES;
                if (ESes != null)
                {
                    txtElevatorSystemID.Text = ESes.Name;
                    txtKioskID1.Text = ESes.GroupID.ToString();
                }
            }
            catch (DataServiceException ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }           
        }

        /// <summary>
        /// Finds the kiosk's parent floor by ParentObjectID and shows its name, with its
        /// LandingIndex as the second ID part. It copies the landing and elevator identifiers onto
        /// the kiosk, then looks up the elevator system by the floor's FolderID. Data service
        /// errors propagate and other errors are swallowed.
        /// </summary>
        private void SetElevatorLandingName()
        {
            try
            {
                int parentID = _lanlaVelKiosk.ParentObjectID;
                string whereClause = "ObjectID = ?";
                object[] args = { parentID };

                // get the Device object from server 
                LanlaVelFloor lanlaVelFloor = ClientServerConnection.Instance.FindObject(typeof(LanlaVelFloor),
                                                                 whereClause, args) as LanlaVelFloor;
                if (lanlaVelFloor != null)
                {
                    txtLandingID.Text = lanlaVelFloor.Name;
                    txtKioskID2.Text = lanlaVelFloor.LandingIndex.ToString();
                    
                    // These writes happen on every load, for saved kiosks as well as new ones, and
                    // keep the kiosk's landing and elevator references in line with its parent
                    // floor.
                    this._lanlaVelKiosk.LandingGUID = lanlaVelFloor.GUID;
                    this._lanlaVelKiosk.LandingObjectID = lanlaVelFloor.ObjectID;
                    this._lanlaVelKiosk.ElevatorObjectID = lanlaVelFloor.ElevatorObjectID;
                    this._lanlaVelKiosk.ElevatorGUID = lanlaVelFloor.ElevatorGUID;

                    this.SetElevatorSystemName(lanlaVelFloor.FolderID);

                }
            }
            catch (DataServiceException ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Formats an integer as four colon-separated byte values, most significant first on a
        /// little-endian machine. Example: 0x01020304 gives "1:2:3:4".
        /// </summary>
        string GetKioskID(int objectID)
        {
            byte[] bytes = BitConverter.GetBytes(objectID);
            return (bytes[3].ToString() + ":" + bytes[2].ToString() + ":" + bytes[1].ToString() + ":" + bytes[0].ToString());
        }

        /// <summary>
        /// Set the DECID value.
        /// </summary>
        private void SetKioskID()
        {
            // Reloads the kiosk from the server by its ObjectID and splits its stored KioskIndex
            // into the four ID fields, the lowest byte being the side. Example on a little-endian
            // machine: KioskIndex 84673281 (0x050C0301) shows group 5, landing 12, index 3 and
            // side byte 1. If the lookup returns no kiosk, the fields keep the values
            // SetElevatorLandingName set.
            try
            {
                int deviceId = _lanlaVelKiosk.ObjectID;
                string whereClause = "ObjectID = ?";
                object[] args = { deviceId };
                // get the Device object from server 
                LanlaVelKiosk lanlaVelKiosk = ClientServerConnection.Instance.FindObject(typeof(LanlaVelKiosk),
                                                                 whereClause, args) as LanlaVelKiosk;
                if (lanlaVelKiosk != null)
                {
                    byte[] bytes = BitConverter.GetBytes(lanlaVelKiosk.KioskIndex);
                    txtKioskID1.Text = bytes[3].ToString();
                    txtKioskID2.Text = bytes[2].ToString();
                    txtKioskID3.Text = bytes[1].ToString();
                    // The low byte is cast to KIOSK_SIDE, and any value other than FRONT or REAR
                    // is shown as "None".
                    cmbSide.Text = GetKioskSide((KIOSK_SIDE)bytes[0]);

                }

            }
            catch (DataServiceException ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                throw ex;
            }
            catch (Exception ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Validate Kiosk ID length
        /// </summary>
        /// <returns></returns>
        private bool ValidateKioskIndex()
        {
            // The third ID part must be a whole number from 1 to 30 with no leading zero: "7" and
            // "30" pass, while "0", "07" and "31" fail, and so does empty text. A failure marks
            // the text box through the error provider, and ClearErrors resets the mark at the next
            // save.
            if (!string.IsNullOrEmpty(txtKioskID3.Text))
            {
                if (!Regex.IsMatch(txtKioskID3.Text, "^([1-9]|1[0-9]|2[0-9]|3[0-0])$"))
                {
                    TKKioskerrorProvider.SetError(txtKioskID3, Properties.Resources.TK_KioskIndexValidate);
                    return false;
                }
            }
            else
            {
                TKKioskerrorProvider.SetError(txtKioskID3, Properties.Resources.TK_KioskIndexValidate);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validate Side 
        /// </summary>
        /// <returns></returns>
        private bool ValidateSide()
        {
            // Any non-empty side text passes; empty text marks the combo box and fails.
            if (!string.IsNullOrEmpty(cmbSide.Text))
            {
                return true;
            }
            else
            {
                TKKioskerrorProvider.SetError(cmbSide, Properties.Resources.TK_SideValidate);
                return false;
            }
        }

        #region IClientComponentControlBuilder implementation

        /// <summary>
        /// Behavior
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // The host form reads these flags: no save-and-new or copy commands, a fixed size,
                // the maintenance-mode control shown, and the enabled check box not enabled.
                ClientComponentFormBehavior behavior = new ClientComponentFormBehavior()
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = false,
                    ShowMaintenanceMode = true
                };

                return behavior;
            }
        }

        /// <summary>
        /// Control BindingSource 
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get
            {
                return TKKioskbindingSource;
            }
        }

        /// <summary>
        /// Control ErrorProvider
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get
            {
                return TKKioskerrorProvider;
            }
        }

        /// <summary>
        /// HelpProvider 
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get
            {
                return TKKioskhelpProvider;
            }
        }

        /// <summary>
        /// Control ToolTip
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get
            {
                return TKKiosktoolTip;
            }
        }

        /// <summary>
        /// Help Key Word
        /// </summary>
        public string HelpKeyWord
        {
            get
            {
                return @"Chapter7/TK_Kiosk_DB.htm";
            }
        }

        /// <summary>
        /// HelpFile
        /// </summary>
        public string HelpNameSpace
        {
            get
            {
                return @"help\TK.chm";
            }
        }

        /// <summary>
        /// DataBind Object to Control
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return this._lanlaVelKiosk as IDataServiceObject;
            }
            // Assigning a data object binds it and rebuilds all three grids from its Container, so
            // it must be set before Load. A value that is not a LanlaVelKiosk leaves the kiosk
            // field null, while the binding source still takes the value.
            set
            {
                this._lanlaVelKiosk = value as LanlaVelKiosk;
                this.TKKioskbindingSource.DataSource = value;

                // Each builder clears its grid first, so assigning again replaces the rows instead
                // of adding to them.
                IntializeGrid();
                IntializeOpModeScheduleGrid();
                IntializeClearanceMapGrid();
            }
        }
        /// <summary>
        /// Initialize Schedule Landing Group
        /// </summary>
        private void IntializeGrid()
        {
            // Builds one landing-map row per BelreRenESLandingMatrixScheduleMap in the container,
            // keeping the object in the row Tag and showing its stored IDs as ObjectKeys. The save
            // loop rewrites IDs only for cells the user changed to a picked item.
            this.dataGridViewScheduleLandingMap.Rows.Clear();

            foreach (object c in this.DataObject.Container)
            {
                if (c is BelreRenESLandingMatrixScheduleMap)
                {
                    BelreRenESLandingMatrixScheduleMap landingMatrixScheduleMapTemp = c as BelreRenESLandingMatrixScheduleMap;
                    int index = this.dataGridViewScheduleLandingMap.Rows.Add();
                    this.dataGridViewScheduleLandingMap.Rows[index].Tag = landingMatrixScheduleMapTemp;
                    (this.dataGridViewScheduleLandingMap.Rows[index].Cells[0] as DataGridViewSelectionCell).Value = new ObjectKey(typeof(BelreRenESDefaultLandingMatrix), landingMatrixScheduleMapTemp.LandingMatrixID);
                    (this.dataGridViewScheduleLandingMap.Rows[index].Cells[1] as DataGridViewSelectionCell).Value = new ObjectKey(typeof(TimeSpec), landingMatrixScheduleMapTemp.ScheduleID);
                }

            }
        }

        /// <summary>
        /// Initialize Clearance Map Grid
        /// </summary>
        private void IntializeClearanceMapGrid()
        {
            // Builds one clearance row per TKDecClearanceMapObject in the container, the same way
            // as the landing grid: the object goes in the Tag and its stored clearance and
            // schedule IDs go into the cells as ObjectKeys.
            this.dataGridViewClearances.Rows.Clear();
            foreach (IDataServiceObject c in this.DataObject.Container)
            {
                if (c is TKDecClearanceMapObject)
                {
                    TKDecClearanceMapObject tkClearanceMapObject = c as TKDecClearanceMapObject;
                    int index = this.dataGridViewClearances.Rows.Add();
                    this.dataGridViewClearances.Rows[index].Tag = tkClearanceMapObject;

                    DataGridViewSelectionCell clearanceCell = this.dataGridViewClearances.Rows[index].Cells[0] as DataGridViewSelectionCell;
                    if (clearanceCell != null)
                    {
                        clearanceCell.Value = new ObjectKey(typeof(Clearance), tkClearanceMapObject.ClearanceObjectID);
                    }

                    DataGridViewSelectionCell scheduleCell = this.dataGridViewClearances.Rows[index].Cells[1] as DataGridViewSelectionCell;
                    if (scheduleCell != null)
                    {
                        scheduleCell.Value = new ObjectKey(typeof(TimeSpec), tkClearanceMapObject.ScheduleID);
                    }
                }
            }
        }

        /// <summary>
        /// Host callbacks for cancel and after save; both only write an entry trace, using
        /// BelreRenESEditor's trace switch.
        /// </summary>
        public void Canceled(object sender, System.EventArgs args)
        {
            Trace.WriteLine(BelreRenESEditor._drateNexClientTraceSwitch.TraceVerbose,
                            String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenESEditor.Canceled()"));
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
            Trace.WriteLine(BelreRenESEditor._drateNexClientTraceSwitch.TraceVerbose,
                            String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenESEditor.Saved()"));


        }

        /// <summary>
        /// Add Scedule Operation Mode Grid On click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpModeScheduleAdd_Click(object sender, EventArgs e)
        {
            // No row limit applies here. The new object goes into the container and the row Tag,
            // and its combo and schedule cells start empty, so saving before they are filled is
            // rejected by ValidateOperationModeScheduleCleanBlankRows.
            TKESDECOperationModeScheduleMap operationModeScheduleObject = ClientServerConnection.Instance.CreateObject(typeof(TKESDECOperationModeScheduleMap)) as TKESDECOperationModeScheduleMap;
            DataObject.Container.Add(operationModeScheduleObject);
            int index = this.dataGridViewOpModeSchedule.Rows.Add();
            this.dataGridViewOpModeSchedule.Rows[index].Tag = operationModeScheduleObject;
            // The delete button's state follows the row count.
            OpModeScheduleDelete.Enabled = this.dataGridViewOpModeSchedule.Rows.Count > 0;            
        }
        /// <summary>
        /// Remove Schedule Operation Mode Grid On click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpModeScheduleDelete_Click(object sender, EventArgs e)
        {
            if (this.dataGridViewOpModeSchedule.SelectedRows.Count == 0)
                return;
            foreach (DataGridViewRow row in this.dataGridViewOpModeSchedule.SelectedRows)
            {
                TKESDECOperationModeScheduleMap operationSchedulleObjectTemp = row.Tag as TKESDECOperationModeScheduleMap;
                // Saved objects are flagged MarkForDeletion and stay in the container; new ones
                // are removed from it.
                if (operationSchedulleObjectTemp != null && row.Tag != null && operationSchedulleObjectTemp.State != ObjectState.New)
                {
                    operationSchedulleObjectTemp.MarkForDeletion = true;
                }
                else
                {
                    DataObject.Container.Remove(operationSchedulleObjectTemp);
                }
                this.dataGridViewOpModeSchedule.Rows.Remove(row);
            }

            OpModeScheduleDelete.Enabled = this.dataGridViewOpModeSchedule.Rows.Count > 0;           
        }

        /// <summary>
        /// Host callback before the kiosk is written. Steps run in this order: clear error marks,
        /// check the index, validate the operation-mode grid (stopping if cancelled), write
        /// operation-mode rows, validate and write the clearance grid, reject a bad index or side,
        /// validate the landing grid, then pack the kiosk ID and write landing rows and maintenance
        /// mode. Any exception cancels the save and is logged.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                Trace.WriteLine(_tKKioskClientTraceSwitch.TraceVerbose,
                    String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenESEditor.Saving()"));
                ClearErrors();
                // The index result is kept and acted on only after the operation-mode and
                // clearance grids are processed, so when the operation-mode grid passes, the
                // clearance grid is still checked and marked even if the index is bad.
                bool kioskValid = ValidateKioskIndex();
                ValidateOperationModeScheduleCleanBlankRows(sender, args);
                if (args.CancelArgs.Cancel)
                    return;
                // Rows are walked from last to first, and each row's Tag holds its map object.
                for (int rowCount = dataGridViewOpModeSchedule.Rows.Count; rowCount > 0; rowCount--)
                {
                    DataGridViewRow schedulerow = this.dataGridViewOpModeSchedule.Rows[rowCount - 1];
                    TKESDECOperationModeScheduleMap operationScheduleObject = (TKESDECOperationModeScheduleMap)schedulerow.Tag;

                    // Validation above has already cancelled the save for any row whose combo
                    // value is null, so every value read here is set. The text is mapped back to
                    // its OperationModes ID, and text matching none of the four leaves
                    // OperationModeID unchanged.
                    if ((schedulerow.Cells[0] as DataGridViewComboBoxCell) is DataGridViewComboBoxCell operationMode)
                    {
                        string selectedOperationMode = operationMode.Value.ToString();

                        if(selectedOperationMode == Properties.Resources.PinEntrySleepModeDisabled)
                        {
                            operationScheduleObject.OperationModeID = (int)OperationModes.PinEntrySleepModeDisabled;
                        }
                        else if(selectedOperationMode == Properties.Resources.PinEnableSleepDisabledMode)
                        {
                            operationScheduleObject.OperationModeID = (int)OperationModes.PinEnableSleepDisabledMode;
                        }
                        else if(selectedOperationMode == Properties.Resources.PinDisableSleepEnabledMode)
                        {
                            operationScheduleObject.OperationModeID = (int)OperationModes.PinDisableSleepEnabledMode;
                        }
                        else if(selectedOperationMode == Properties.Resources.PinEntrySleepModeEnabled)
                        {
                            operationScheduleObject.OperationModeID = (int)OperationModes.PinEntrySleepModeEnabled;
                        }
                    }

                    if ((schedulerow.Cells[1] as DataGridViewSelectionCell) is DataGridViewSelectionCell scheduleCell)
                    {
                        if (scheduleCell.Value is ListViewItem selectedSchedule)
                        {
                            ObjectKey selectedScheduleKey = selectedSchedule.Tag as ObjectKey;
                            if (selectedScheduleKey != null)
                            {
                                operationScheduleObject.ScheduleID = (int)selectedScheduleKey.Values[0];
                            }
                        }
                    }
                }

                // SaveClearanceMap may set Cancel, but this method still runs the index and side
                // checks and the landing-grid validation; the cancel check after
                // ValidateCleanBlankRows then stops before anything else is written.
                SaveClearanceMap(sender, args);

                if (!kioskValid)
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }

                // validate kiosk side
                if (!ValidateSide())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }

                ValidateCleanBlankRows(sender, args);

                if (args.CancelArgs.Cancel)
                    return;

                // The four ID parts are joined as "group:landing:index:side" and packed into one
                // integer by SetKioskID(string). Example: parts 5, 12 and 3 with side value 1 give
                // "5:12:3:1", packed to 84673281 on a little-endian machine. A part that is not a
                // byte value throws, and the catch cancels the save.
                this._lanlaVelKiosk.KioskIndex = SetKioskID(txtKioskID1.Text + ":" + txtKioskID2.Text + ":" + txtKioskID3.Text + ":" + SetKioskSide(cmbSide.Text).ToString());

                //Save Landing Map Data
                foreach (DataGridViewRow row in this.dataGridViewScheduleLandingMap.Rows)
                {
                    // ValidateCleanBlankRows has removed rows with both cells empty and cancelled
                    // on rows with one, so every remaining row has both cells set. Only cells
                    // holding a picked ListViewItem change the object's IDs.
                    BelreRenESLandingMatrixScheduleMap landingMatrixScheduleMapTemp = (BelreRenESLandingMatrixScheduleMap)row.Tag;

                    ListViewItem landingSelect = (row.Cells[0] as DataGridViewSelectionCell).Value as ListViewItem;
                    ListViewItem scheduleSelect = (row.Cells[1] as DataGridViewSelectionCell).Value as ListViewItem;
                    if (landingSelect != null)
                        landingMatrixScheduleMapTemp.LandingMatrixID = (int)((landingSelect.Tag as ObjectKey).Values[0]);
                    if (scheduleSelect != null)
                        landingMatrixScheduleMapTemp.ScheduleID = (int)((scheduleSelect.Tag as ObjectKey).Values[0]);
                }

                this._lanlaVelKiosk.MaintenanceMode = maintenanceModeCheckBox.Checked;
            }
            catch (Exception ex)
            {
                // Any exception, including a bad ID part or a null maintenance check box, cancels
                // the save and is logged without a message to the user.
                args.CancelArgs.Cancel = true;
                string error = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenKioskEditor.Saving().  Exception Details: {0}",
                                                             ex.Message);
                _errorHandler.WriteLogEntry(error, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_tKKioskClientTraceSwitch.TraceVerbose, error);
            }
        }

        /// <summary>
        /// Validate the Schedules When Same Schedules will alert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ValidateOperationModeScheduleCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            // Compares every ordered pair of distinct rows by schedule ID, read from a picked
            // ListViewItem or a loaded ObjectKey. A zero ID on either side marks the first row.
            // Equal IDs mark the second row, set Cancel and return at once, skipping the
            // blank-cell pass below. Example: with schedules 7, 3 and 7, the pair (0, 2) matches
            // and the third row is marked.
            if (this.dataGridViewOpModeSchedule.Rows.Count == 0)
                return;           

            for (int rowCount1 = 0; rowCount1 < dataGridViewOpModeSchedule.Rows.Count; rowCount1++)
            {
                DataGridViewRow schedulerow1 = this.dataGridViewOpModeSchedule.Rows[rowCount1];
                for (int rowCount2 = 0; rowCount2 < dataGridViewOpModeSchedule.Rows.Count; rowCount2++)
                {
                    DataGridViewRow schedulerow2 = this.dataGridViewOpModeSchedule.Rows[rowCount2];
                    if (!(schedulerow1.Equals(schedulerow2)))
                    {
                        DataGridViewSelectionCell scheduleCell1 = schedulerow1.Cells[1] as DataGridViewSelectionCell;
                        // Stays 0 when the cell holds neither an ObjectKey nor a ListViewItem with
                        // one. So two unselected rows also compare as equal below.
                        int scheduleID1 = 0;
                        if (scheduleCell1 != null)
                        {

                            if (scheduleCell1.Value is ListViewItem schedule)
                            {
                                ObjectKey scheduleKey = schedule.Tag as ObjectKey;
                                if (scheduleKey != null)
                                {
                                    scheduleID1 = (int)scheduleKey.Values[0];
                                }
                            }
                            else if (scheduleCell1.Value is ObjectKey loadedKey)
                            {
                                scheduleID1 = (int)loadedKey.Values[0];
                            }
                        }
                        DataGridViewSelectionCell scheduleCell2 = schedulerow2.Cells[1] as DataGridViewSelectionCell;
                        int scheduleID2 = 0;
                        if (scheduleCell2 != null)
                        {

                            if (scheduleCell2.Value is ListViewItem schedule)
                            {
                                ObjectKey scheduleKey = schedule.Tag as ObjectKey;
                                if (scheduleKey != null)
                                {
                                    scheduleID2 = (int)scheduleKey.Values[0];
                                }
                            }
                            else if (scheduleCell2.Value is ObjectKey loadedKey)
                            {
                                scheduleID2 = (int)loadedKey.Values[0];
                            }
                        }

                        if (scheduleID1 == 0 || scheduleID2 == 0)
                        {
                            schedulerow1.ErrorText = Properties.Resources.UserTypeScheduleError;
                            args.CancelArgs.Cancel = true;
                        }
                        // The IDs are compared as invariant-culture strings, which gives the same
                        // result as comparing the integers.
                        if (scheduleID1.ToString(CultureInfo.InvariantCulture) == scheduleID2.ToString(CultureInfo.InvariantCulture))
                        {
                            schedulerow2.ErrorText = Properties.Resources.UserTypeScheduleError;
                            args.CancelArgs.Cancel = true;
                            return;
                        }

                    }
                }
            }
            // to check for empty cells in the grid and display error
            System.Windows.Forms.DataGridViewRowCollection rows;

            rows = this.dataGridViewOpModeSchedule.Rows;

            // A single row never enters the pair check, so this pass is what rejects a lone row
            // with an empty combo or schedule cell.
            for (int rowCount = rows.Count; rowCount > 0; rowCount--)
            {
                DataGridViewRow currentRow = rows[rowCount - 1];
                if (currentRow.Cells[0].Value == null || currentRow.Cells[1].Value == null)
                {
                    currentRow.ErrorText = Properties.Resources.UserTypeScheduleError;
                    args.CancelArgs.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Validate the Schedule Landing Group Cells
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ValidateCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            // Runs on the landing grid after the index and side checks. Rows with both cells empty
            // are dropped from the grid and their map objects removed from the container without
            // an error. Rows with exactly one empty cell are marked and cancel the save. Walking
            // backwards keeps removals from shifting rows not yet checked.
            if (this.dataGridViewScheduleLandingMap.Rows.Count == 0)
                return;

            System.Windows.Forms.DataGridViewRowCollection rows;

            rows = this.dataGridViewScheduleLandingMap.Rows;

            //clean the blank rows to DRATENEXLandingSMap rows collection
            for (int rowCount = rows.Count; rowCount > 0; rowCount--)
            {
                DataGridViewRow currentRow = rows[rowCount - 1];
                if (currentRow.Cells[DEFAULTLANDING_COLUMN].Value == null && currentRow.Cells[SCHEDULE_COLUMN].Value == null)
                {
                    rows.Remove(currentRow);

                    // The row's Tag can still be read after the row leaves the grid, so its object
                    // can still be removed from the container.
                    DataObject.Container.Remove(currentRow.Tag as BelreRenESLandingMatrixScheduleMap);
                }
                else if (currentRow.Cells[DEFAULTLANDING_COLUMN].Value == null || currentRow.Cells[SCHEDULE_COLUMN].Value == null)
                {
                    currentRow.ErrorText = Properties.Resources.UnfinishedItems;
                    args.CancelArgs.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Parses "a:b:c:d" into four bytes stored in reverse, so "a" ends up in the highest byte
        /// of the result on a little-endian machine; GetKioskID formats in the other direction.
        /// Fewer than four parts, or a part outside 0–255, throws.
        /// </summary>
        private int SetKioskID(string kioskID)
        {
            string[] strIds = kioskID.Split(':');

            byte[] ids = new byte[4];

            for (int index = 0; index < 4; index++)
            {
                // Example: "5:12:3:1" fills ids as [1, 3, 12, 5].
                ids[index] = byte.Parse(strIds[3 - index]);
            }

            return (BitConverter.ToInt32(ids, 0));
        }


        /// <summary>
        /// Get Kiosk Side 
        /// </summary>
        /// <param name="strSide"> string</param>
        private short SetKioskSide(string strSide)
        {
            // Matching is by substring of the combo text, so the side resource strings must
            // contain "Front" or "Rear"; any other text gives SIDE_NONE. Saving appends the
            // numeric result as the fourth ID part.
            if (strSide.Contains("Front"))
                return Convert.ToInt16(KIOSK_SIDE.FRONT);
            else if (strSide.Contains("Rear"))
                return Convert.ToInt16(KIOSK_SIDE.REAR);
            else
                return Convert.ToInt16(KIOSK_SIDE.SIDE_NONE);

        }        

        /// <summary>
        /// Get Kiosk Side 
        /// </summary>
        /// <param name="kioskSide"> LanlaVel.KIOSK_SIDE</param>
        /// <returns>String</returns>
        private string GetKioskSide(KIOSK_SIDE KioskSide)
        {
            // Returns fixed English text, not the resource strings the combo lists; any side other
            // than FRONT or REAR gives "None".
            if (KIOSK_SIDE.FRONT == KioskSide)
                return "Front";
            else if (KIOSK_SIDE.REAR == KioskSide)
                return "Rear";
            else
                return "None";
        }

        /// <summary>
        /// Clear all control errors.
        /// </summary>
        private void ClearErrors()
        {
            // Clears the two error-provider marks that ValidateKioskIndex and ValidateSide can
            // set; grid rows' error text is cleared instead when a cell enters edit mode.
            try
            {
                Trace.WriteLine(_tKKioskClientTraceSwitch.TraceVerbose, String.Format(CultureInfo.InvariantCulture, "Enter: BelreRenKioskEditor.ClearErrors()"));
                TKKioskerrorProvider.SetError(txtKioskID3, null);
                TKKioskerrorProvider.SetError(cmbSide, null);

            }
            catch (Exception ex)
            {
                string error = String.Format(CultureInfo.InvariantCulture, "Exception: BelreRenKioskEditor.ClearErrors().  Exception Details: {0}",
                                              ex.Message);
                _errorHandler.WriteLogEntry(error, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLine(_tKKioskClientTraceSwitch.TraceVerbose, error);
            }
        }
        #endregion
    }
}
