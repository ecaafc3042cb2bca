/*
 * Edits one VeldadexCCUREDOP inside the client component form. The host assigns DataObject, whose
 * setter fills both grids from the object's Container; the Load handler then finds the elevator
 * system and landing, fills the General tab and wires the grid editing events. Tool strip buttons
 * add and remove rows, and the selection editors put the chosen ObjectKey in the edited cell's
 * Tag. On Saving the grids are checked and copied back into their entries, the kiosk index is
 * checked and packed from two text boxes into a short, and every failure or exception sets the
 * save's Cancel flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using System.Linq;
using Globalization = System.Globalization;
using DataGridViewCell = System.Windows.Forms.DataGridViewCell;
using DOPDisconnectLock = BRAVEBEX.Enterprise.Common.ElevatorObjects.DOPDisconnectLock;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// Editor for one VeldadexCCUREDOP. Its container holds both call-type-to-landing-matrix entries
    /// and schedule-to-landing-matrix entries, and each grid row carries its entry in Tag. Saving
    /// checks for blank rows, copies cell values back, then checks the kiosk index and duplicate
    /// call types before packing the kiosk index.
    /// </summary>
    public class VeldadexDOPEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// The DOP being edited. It is set only by the DataObject setter and is read without a null
        /// check by Load, the General-tab helpers and Saving.
        /// </summary>
        private VeldadexCCUREDOP _VeldadexCCUREDOP;
        /// <summary>
        /// Static, so one logger is shared by every editor instance. It writes event log entries
        /// for lookup and save errors.
        /// </summary>
        private static ErrorLogger _errorHandler = new ErrorLogger(true);
        /// <summary>
        /// Column 0 of the schedule grid, which holds the landing matrix. The landing-matrix grid
        /// handlers also use it for their column 0, the call type, which CALLTYPE indexes too.
        /// </summary>
        private const int DEFAULTLANDING_COLUMN = 0;
        private const int SCHEDULE_COLUMN = 1;
        /// <summary>
        /// Column indexes of dataGridViewLandingMatrix. They follow the designer's AddRange order:
        /// CallType, dataGridViewSelectionColumn1, dataGridViewSelectionColumn2.
        /// </summary>
        private const int CALLTYPE = 0;
        private const int CONNECTEDLM = 1;
        private const int DISCONNECTEDLM = 2;
        /// <summary>
        /// Copied from the DOP at load by SetDisconnectMaskID and written back to
        /// DisconnectedMaskID by Saving.
        /// </summary>
        private DOPDisconnectLock disconnectDOPID;
        /// <summary>
        /// Elevator system resolved in Load; Load stores it here.
        /// </summary>
        private VeldadexES _VeldadexEs;

        public VeldadexDOPEditor()
        {
            // LayoutControl must run after InitializeComponent, because the designer code sets
            // every selection column's ObjectType to null and LayoutControl replaces those nulls.
            InitializeComponent();
            LayoutControl();
        }

        #region Controls

        private void LayoutControl()
        {
            // The door picker offers single objects only, with group selection switched off.
            selectionControlDoorName.EnableGroupButton = false;
            selectionControlDoorName.GroupsEnabled = false;

            dataGridViewLandingMatrix.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // EditOnEnter opens the selection editor as soon as a cell gets focus. The
            // EditingControlShowing handlers depend on that editor to attach their accept
            // handlers.
            dataGridViewLandingMatrix.EditMode = DataGridViewEditMode.EditOnEnter;
            // Both landing-matrix selection columns pick VeldadexESDefaultLandingMatrix objects,
            // shown in list dialogs.
            dataGridViewSelectionColumn1.ObjectType = typeof(VeldadexESDefaultLandingMatrix);
            dataGridViewSelectionColumn2.ObjectType = typeof(VeldadexESDefaultLandingMatrix);
            dataGridViewSelectionColumn1.DialogType = SelectionControlType.List;
            dataGridViewSelectionColumn2.DialogType = SelectionControlType.List;

            dataGridViewScheduleLandingMap.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewScheduleLandingMap.EditMode = DataGridViewEditMode.EditOnEnter;
            // In the schedule grid, one column picks a TimeSpec and the other a default landing
            // matrix.
            ColumnSchedule.ObjectType = typeof(TimeSpec);
            ColumnLandingIndex.ObjectType = typeof(VeldadexESDefaultLandingMatrix);
            ColumnSchedule.DialogType = SelectionControlType.List;
            ColumnLandingIndex.DialogType = SelectionControlType.List;
        }

        /// <summary>
        /// Relies on DataObject having been set first. _VeldadexCCUREDOP is read at once, and the grids
        /// counted below were filled by the setter.
        /// </summary>
        private void VeldadexDOPEditor_Load(object sender, EventArgs e)
        {
            // In Create state the elevator system is reached through the parent floor's
            // ElevatorObjectID. Otherwise the DOP's own ElevatorObjectID is used.
            // SetElevatorLandingName copies that ID onto the DOP only afterwards.
            if (_VeldadexCCUREDOP.State == ObjectState.Create)
            {
                string whereClause = "ObjectID = ?";
                object[] args = { _VeldadexCCUREDOP.ParentObjectID };
                VeldadexESFloor floor = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(VeldadexESFloor), whereClause, args) as VeldadexESFloor;
                string whereClause1 = "ObjectID = ?";
                object[] args1 = { floor.ElevatorObjectID };
                _VeldadexEs = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(VeldadexES), whereClause1, args1) as VeldadexES;
            }
            else
            {
                string whereClause = "ObjectID = ?";
                object[] args = { _VeldadexCCUREDOP.ElevatorObjectID };
                _VeldadexEs = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(VeldadexES), whereClause, args) as VeldadexES;
            }

            // InitializeControls needs ParentForm, which is available once Load fires.
            // SetDisconnectMaskID captures the mask before any editing happens.
            InitializeControls();
            SetDisconnectMaskID();
            // These grid handlers are attached here rather than in the designer code, so they
            // exist only after the first Load.
            dataGridViewScheduleLandingMap.EditingControlShowing += dataGridViewScheduleLandingMap_EditingControlShowing;

            dataGridViewLandingMatrix.EditingControlShowing += dataGridViewLandingMatrix_EditingControlShowing;
            dataGridViewLandingMatrix.CellValidating += dataGridViewLandingMatrix_CellValidating;

            // The schedule remove button starts enabled only if the setter loaded at least one
            // schedule row.
            if (dataGridViewScheduleLandingMap.Rows.Count > 0)
                toolStripButtonRemoveScheduleLanding.Enabled = true;
            else
                toolStripButtonRemoveScheduleLanding.Enabled = false;

            ClientComponentsManager.GetComponent(typeof(VeldadexCCUREDOP));
        }

        private void dataGridViewLandingMatrix_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the call-type column is checked here. FormattedValue is the text being
            // committed, compared against every other row's call type.
            if (e.ColumnIndex == DEFAULTLANDING_COLUMN
                && !ValidateLandingMatrixCallType(e.RowIndex, e.FormattedValue.ToString()))
            {
                MessageBox.Show(
                    String.Format(Properties.Resources.Veldadex_DublicateCallType, e.FormattedValue));
                // Cancelling keeps the user in the cell until the duplicate is changed.
                e.Cancel = true;
            }
        }

        private void dataGridViewLandingMatrix_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridViewLandingMatrix.CurrentRow != null)
            {
                // Clears any "unfinished" marker left on the row by a cancelled save once the user
                // starts editing it again.
                dataGridViewLandingMatrix.CurrentRow.ErrorText = string.Empty;
            }

            // The call-type column edits through a text box. Its KeyPress handler lets only digits
            // and control keys such as Backspace through.
            if (dataGridViewLandingMatrix.CurrentCell.ColumnIndex == DEFAULTLANDING_COLUMN)
            {
                System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)e.Control;
                if (textBox != null)
                {
                    textBox.KeyPress += editControl_KeyPress;
                }
            }

            if (dataGridViewLandingMatrix.CurrentCell.ColumnIndex == CONNECTEDLM)
            {
                // Connected and disconnected columns get an object-only selection editor.
                // Accepting a choice records the ObjectKey in the cell Tag, which
                // ValidateLandingMatrixCleanBlankRows tests.
                SelectionControl sc = (SelectionControl)e.Control;
                if (sc != null)
                {
                    sc.ObjectsEnabled = true;
                    sc.EnableObjectsButton = true;
                    sc.EnableGroupButton = false;
                    sc.GroupsEnabled = false;
                    sc.EnableGroupToolbar = true;
                    sc.AcceptHandler += ConnectedLM_AcceptHandler;
                }
            }

            if (dataGridViewLandingMatrix.CurrentCell.ColumnIndex == DISCONNECTEDLM)
            {
                SelectionControl sc = (SelectionControl)e.Control;
                if (sc != null)
                {
                    sc.ObjectsEnabled = true;
                    sc.EnableObjectsButton = true;
                    sc.EnableGroupButton = false;
                    sc.GroupsEnabled = false;
                    sc.EnableGroupToolbar = true;
                    sc.AcceptHandler += DisConnectedLM_AcceptHandler;
                }
            }
        }

        private void editControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled drops the keystroke. For example '7' and Backspace pass, while 'a'
            // and '-' are dropped, so negative call types cannot be typed.
            e.Handled = !(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar));
        }

        private void ConnectedLM_AcceptHandler(object sender, EventArgs e)
        {
            SelectionControl senderObject;

            // The accept event may come from the selection control itself or from its inner text
            // box. In the second case the text box's Parent is the selection control.
            if (sender is SelectionControl)
            {
                senderObject = sender as SelectionControl;
            }
            else
            {
                senderObject = (sender as System.Windows.Forms.TextBox).Parent as SelectionControl;
            }

            ObjectKey objectsObj = senderObject.Value as ObjectKey;

            // The grid's current cell is the one being edited. Its Tag now holds the picked
            // ObjectKey, or null when the Value is not an ObjectKey.
            dataGridViewLandingMatrix.CurrentCell.Tag = objectsObj;
        }

        private void DisConnectedLM_AcceptHandler(object sender, EventArgs e)
        {
            SelectionControl senderObject;

            if (sender is SelectionControl)
            {
                senderObject = sender as SelectionControl;
            }
            else
            {
                senderObject = (sender as System.Windows.Forms.TextBox).Parent as SelectionControl;
            }

            ObjectKey objectsObj = senderObject.Value as ObjectKey;

            // Same as the connected handler. The Tag is what the blank-row check at save looks at.
            dataGridViewLandingMatrix.CurrentCell.Tag = objectsObj;
        }

        private void dataGridViewScheduleLandingMap_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridViewScheduleLandingMap.CurrentRow != null)
            {
                dataGridViewScheduleLandingMap.CurrentRow.ErrorText = string.Empty;
            }

            // Both schedule columns are selection columns, so the editing control is always
            // treated as a SelectionControl.
            SelectionControl sc = (SelectionControl)e.Control;

            if (sc != null)
            {
                // Column 0 picks the landing matrix; the early return below leaves any other
                // column except the schedule column unconfigured.
                if (dataGridViewScheduleLandingMap.CurrentCell.ColumnIndex == DEFAULTLANDING_COLUMN)
                {
                    sc.ObjectsEnabled = true;
                    sc.EnableObjectsButton = true;
                    sc.EnableGroupButton = false;
                    sc.GroupsEnabled = false;
                    sc.EnableGroupToolbar = true;
                    sc.AcceptHandler += LandingMatrixSelection_AcceptHandler;
                }

                if (!(dataGridViewScheduleLandingMap.CurrentCell.ColumnIndex == SCHEDULE_COLUMN))
                {
                    return;
                }

                sc.ObjectsEnabled = true;
                sc.EnableObjectsButton = true;
                sc.EnableGroupButton = false;
                sc.GroupsEnabled = false;
                sc.EnableGroupToolbar = true;
                sc.AcceptHandler += scheduleSelectionControl_AcceptHandler;
            }
        }

        private void LandingMatrixSelection_AcceptHandler(object sender, EventArgs e)
        {
            SelectionControl senderObject;

            if (sender is SelectionControl)
            {
                senderObject = sender as SelectionControl;
            }
            else
            {
                senderObject = (sender as System.Windows.Forms.TextBox).Parent as SelectionControl;
            }

            ObjectKey objectsObj = senderObject.Value as ObjectKey;

            // Stores the picked landing matrix key on the current schedule cell.
            dataGridViewScheduleLandingMap.CurrentCell.Tag = objectsObj;
        }

        private void scheduleSelectionControl_AcceptHandler(object sender, EventArgs e)
        {
            SelectionControl senderObject;

            if (sender is SelectionControl)
            {
                senderObject = sender as SelectionControl;
            }
            else
            {
                senderObject = (sender as System.Windows.Forms.TextBox).Parent as SelectionControl;
            }

            ObjectKey objectsObj = senderObject.Value as ObjectKey;

            // This handler finds the grid through the editor's EditingControlDataGridView, not the
            // schedule grid field, and tags that grid's current cell.
            LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView edittingDataGridView =
                senderObject.EditingControlDataGridView as LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView;

            edittingDataGridView.CurrentCell.Tag = objectsObj;
        }
        #endregion

        #region Events Handlers

        private void toolStripButtonRemoveScheduleLanding_Click(object sender, EventArgs e)
        {
            // Nothing to do without a selected row, since FullRowSelect makes the selection whole
            // rows.
            if (dataGridViewScheduleLandingMap.SelectedRows.Count == 0)
            {
                return;
            }

            foreach (DataGridViewRow row in dataGridViewScheduleLandingMap.SelectedRows)
            {
                VeldadexESLandingMatrixScheduleMap scheduledEntry = row.Tag as VeldadexESLandingMatrixScheduleMap;

                // An entry that already exists in the store is kept in the container and flagged
                // MarkForDeletion. An entry created in this session is taken out of the container
                // instead.
                if (row.Tag != null && scheduledEntry.State != ObjectState.Create)
                {
                    scheduledEntry.MarkForDeletion = true;
                }
                else
                {
                    DataObject.Container.Remove(scheduledEntry);
                }
                // The grid row goes away in both cases.
                dataGridViewScheduleLandingMap.Rows.Remove(row);
            }

            // Disables the button once the last row is gone.
            if (dataGridViewScheduleLandingMap.Rows.Count > 0)
                toolStripButtonRemoveScheduleLanding.Enabled = true;
            else
                toolStripButtonRemoveScheduleLanding.Enabled = false;
        }

        private void toolStripButtonAddScheduleLanding_Click(object sender, EventArgs e)
        {
            // The new entry is created through the server connection and added to the DOP's
            // container at once. The grid row links to it through its Tag, and Saving fills its
            // IDs later.
            VeldadexESLandingMatrixScheduleMap kmapRow = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.CreateObject(typeof(VeldadexESLandingMatrixScheduleMap)) as VeldadexESLandingMatrixScheduleMap;
            DataObject.Container.Add(kmapRow);
            // Rows.Add() with no values gives empty cells, which the blank-row check flags if the
            // user saves before filling them.
            int rowIndex = dataGridViewScheduleLandingMap.Rows.Add();
            dataGridViewScheduleLandingMap.Rows[rowIndex].Tag = kmapRow;

            if (dataGridViewScheduleLandingMap.Rows.Count > 0)
                toolStripButtonRemoveScheduleLanding.Enabled = true;
            else
                toolStripButtonRemoveScheduleLanding.Enabled = false;
        }

        /// <summary>
        /// Sets localized captions, hides the host form's enabled check box, and fills the General
        /// tab.
        /// </summary>
        private void InitializeControls()
        {
            lblElevatorSystemID.Text = Properties.Resources.Veldadex_Floor_lblElevatorSystem;
            lblLandingID.Text = Properties.Resources.Veldadex_lblLandingName;
            lblKioskID.Text = Properties.Resources.Veldadex_lblKioskID;

            tabPageGeneral.Text = Properties.Resources.Veldadex_TAB_General;
            tabPageLM.Text = Properties.Resources.Veldadex_TAB_LM;
            tabPageSchedule.Text = Properties.Resources.Veldadex_TAB_Schedule;
            ColumnLandingIndex.HeaderText = Properties.Resources.Veldadex_LandingMatrix;
            ColumnSchedule.HeaderText = Properties.Resources.Veldadex_Schedule;
            CallType.HeaderText = Properties.Resources.CallType;
            dataGridViewSelectionColumn1.HeaderText = Properties.Resources.Veldadex_LandingMatrixHeader;
            dataGridViewSelectionColumn2.HeaderText = Properties.Resources.Veldadex_TAB_DLM;
            lblDoorName.Text = Properties.Resources.Veldadex_DoorName;
            // Assumes the hosting form has a control named "enabledCheckBox". Saving sets Enabled
            // to true itself.
            ParentForm.Controls["enabledCheckBox"].Visible = false;

            // Order matters: SetElevatorLandingName puts the floor's LandingIndex into
            // txtKioskID2, and SetKioskID then overwrites it with the stored low byte when the DOP
            // is found in the store.
            SetElevatorLandingName();
            SetKioskID();

            VeldadexKiosktoolTip.SetToolTip(txtKioskID3, Properties.Resources.Veldadex_KioskIDIndex);
            VeldadexKiosktoolTip.SetToolTip(selectionControlDoorName, Properties.Resources.Veldadex_DoorNameToolTipText);
        }

        /// <summary>
        /// Fills txtElevatorSystemID from the VeldadexCCUREES with the given ObjectID. The caller
        /// passes the floor's FolderID. Lookup errors are only logged, and the text box is left
        /// unchanged.
        /// </summary>
        private void SetElevatorSystemName(int DeviceID)
        {
            try
            {
                string whereClause = "ObjectID = ?";
                object[] args = { DeviceID };
                VeldadexCCUREES kes = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREES), whereClause, args) as VeldadexCCUREES;
                if (kes != null)
                    txtElevatorSystemID.Text = kes.Name;
            }
            catch (DataServiceException dse)
            {
                string errorMessage = string.Format(Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", dse.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        private void SetElevatorLandingName()
        {
            try
            {
                // The DOP's parent object is the landing (floor) it belongs to.
                int ObjectId = _VeldadexCCUREDOP.ParentObjectID;
                string whereClause = "ObjectID = ?";
                object[] args = { ObjectId };
                VeldadexCCUREFloor kfl = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREFloor), whereClause, args) as VeldadexCCUREFloor;

                if (kfl != null)
                {
                    txtLandingID.Text = kfl.Name;
                    txtKioskID2.Text = kfl.LandingIndex.ToString();
                    // Copies the floor's landing and elevator identifiers onto the DOP when the
                    // editor loads. DeviceGUID takes the elevator GUID as well.
                    _VeldadexCCUREDOP.LandingGUID = kfl.GUID;
                    _VeldadexCCUREDOP.LandingObjectID = kfl.ObjectID;
                    _VeldadexCCUREDOP.ElevatorObjectID = kfl.ElevatorObjectID;
                    _VeldadexCCUREDOP.ElevatorGUID = kfl.ElevatorGUID;
                    _VeldadexCCUREDOP.DeviceGUID = kfl.ElevatorGUID;

                    // The elevator system name is resolved from the floor's FolderID.
                    SetElevatorSystemName(kfl.FolderID);
                }
            }
            catch (DataServiceException dse)
            {
                string errorMessage = string.Format(Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", dse.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Formats an ID as "high : low" from its two lowest bytes. On a little-endian machine 773
        /// (0x0305) gives "3 : 5".
        /// </summary>
        private string GetKioskID(int objectID)
        {
            byte[] bIndex = System.BitConverter.GetBytes(objectID);
            return bIndex[1] + " : " + bIndex[0];
        }

        private void SetKioskID()
        {
            try
            {
                // Reloads the stored copy of this DOP by its ObjectID so the kiosk index shown is
                // the saved one. A new DOP not yet stored returns null, and the boxes keep their
                // earlier text.
                int ObjectId = _VeldadexCCUREDOP.ObjectID;
                string whereClause = "ObjectID = ?";
                object[] args = { ObjectId };
                VeldadexCCUREDOP kdop = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREDOP), whereClause, args) as VeldadexCCUREDOP;

                if (kdop != null)
                {
                    // On a little-endian machine byte 1 is the high byte and byte 0 the low byte.
                    // A KioskIndex of 773 (0x0305) shows 3 in txtKioskID3 and 5 in txtKioskID2.
                    byte[] bIndex = System.BitConverter.GetBytes(kdop.KioskIndex);
                    txtKioskID3.Text = bIndex[1].ToString();
                    txtKioskID2.Text = bIndex[0].ToString();
                }
            }
            catch (DataServiceException dse)
            {
                string errorMessage = string.Format(Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", dse.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        private bool ValidateKioskIndex()
        {
            if (!string.IsNullOrEmpty(txtKioskID3.Text))
            {

                // Accepts whole numbers 1 to 255 with at most one leading zero. "7", "07" and
                // "255" pass, while "0", "256" and "1a" fail. Only txtKioskID3 is checked here;
                // txtKioskID2 is parsed later by SetKioskID.
                if (!Regex.IsMatch(txtKioskID3.Text, @"^(0?[1-9]|0?[1-9][0-9]|0?1[0-9]{2}|0?2[0-4][0-9]|0?25[0-5])$"))
                {
                    VeldadexKioskerrorProvider.SetError(txtKioskID3, Properties.Resources.Veldadex_KioskIndexValidate);
                    return false;
                }
                return true;
            }

            // Empty text counts as invalid as well.
            VeldadexKioskerrorProvider.SetError(txtKioskID3, Properties.Resources.Veldadex_KioskIndexValidate);
            return false;
        }

        #endregion

        #region IClientComponentControlBuilder Members

        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // Each read returns a new behavior object telling the host form which standard
                // controls to show. Save-and-new, copy, partitions and resizing are off.
                return new ClientComponentFormBehavior
                                    {
                                        ShowDefaultControls = true,
                                        ShowToolBar = true,
                                        ShowSaveAndNew = false,
                                        PartitionEnabled = false,
                                        Sizable = false,
                                        ShowCreateCopy = false,
                                        EnabledCheckBoxEnabled = false
                                    };
            }
        }

        public BindingSource ComponentBindingSource
        {
            // The binding source whose DataSource the DataObject setter replaces. The door name
            // control is bound through it.
            get { return VeldadexKioskbindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return VeldadexKioskerrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return VeldadexKioskhelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return VeldadexKiosktoolTip; }
        }

        public String HelpKeyWord
        {
            get
            {
                return @"Chapter10\Veldadex_DOP_DB.htm";
            }
        }

        public String HelpNameSpace
        {
            get
            {
                return @"help\VELDADEX.chm";
            }
        }

        /// <summary>
        /// The host must assign this before Load: the setter fills the grids and the field that
        /// Load reads.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return _VeldadexCCUREDOP;
            }
            set
            {
                // A value that is not a VeldadexCCUREDOP leaves the field null, although the
                // binding source still gets the value.
                _VeldadexCCUREDOP = value as VeldadexCCUREDOP;

                VeldadexKioskbindingSource.DataSource = value;

                // Both grids are cleared and rebuilt from DataObject.Container on every
                // assignment.
                IntializeLandingMatrixGrid();
                IntializeScheduleGrid();
            }
        }

        private void IntializeScheduleGrid()
        {
            // Rebuilds the schedule grid from every VeldadexESLandingMatrixScheduleMap in the
            // container, in container order.
            dataGridViewScheduleLandingMap.Rows.Clear();

            foreach (object obj in DataObject.Container)
            {
                if (obj is VeldadexESLandingMatrixScheduleMap)
                {
                    VeldadexESLandingMatrixScheduleMap scheduledEntry = obj as VeldadexESLandingMatrixScheduleMap;
                    // The row Tag links the grid row to the entry that Saving updates or removes.
                    // The cells get ObjectKeys built from the stored IDs.
                    int rowIndex = dataGridViewScheduleLandingMap.Rows.Add();
                    dataGridViewScheduleLandingMap.Rows[rowIndex].Tag = scheduledEntry;
                    ((DataGridViewSelectionCell)dataGridViewScheduleLandingMap.Rows[rowIndex].Cells[DEFAULTLANDING_COLUMN]).Value =
                        new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), scheduledEntry.LandingMatrixID);
                    ((DataGridViewSelectionCell)dataGridViewScheduleLandingMap.Rows[rowIndex].Cells[SCHEDULE_COLUMN]).Value =
                            new ObjectKey(typeof(TimeSpec), scheduledEntry.ScheduleID);
                }
            }
        }

        private void IntializeLandingMatrixGrid()
        {
            dataGridViewLandingMatrix.Rows.Clear();

            // Only VeldadexESDOPConnectedDisconnectedLandingMatrix items are shown; the schedule
            // maps in the same container are skipped.
            foreach (object obj in DataObject.Container)
            {
                if (obj is VeldadexESDOPConnectedDisconnectedLandingMatrix)
                {
                    VeldadexESDOPConnectedDisconnectedLandingMatrix lmEntry = obj as VeldadexESDOPConnectedDisconnectedLandingMatrix;
                    int rowIndex = dataGridViewLandingMatrix.Rows.Add();
                    dataGridViewLandingMatrix.Rows[rowIndex].Tag = lmEntry;

                    // The call type goes in as the stored value, which the duplicate check
                    // compares as text.
                    DataGridViewCell cell = dataGridViewLandingMatrix.Rows[rowIndex].Cells[CALLTYPE];

                    if (cell != null)
                    {
                        cell.Value = lmEntry.CallType;
                    }

                    ((DataGridViewSelectionCell)dataGridViewLandingMatrix.Rows[rowIndex].Cells[CONNECTEDLM]).Value =
                        new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), lmEntry.ConnectedLandingMatrixID);
                    ((DataGridViewSelectionCell)dataGridViewLandingMatrix.Rows[rowIndex].Cells[DISCONNECTEDLM]).Value =
                            new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), lmEntry.DisconnectedLandingMatrixID);
                    // The cell Tags are seeded with the same keys as the Values. For rows loaded
                    // here, the blank-row check then finds a Tag even if the user never opens the
                    // selection editor.
                    dataGridViewLandingMatrix.Rows[rowIndex].Cells[CONNECTEDLM].Tag =
                        new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), lmEntry.ConnectedLandingMatrixID);
                    dataGridViewLandingMatrix.Rows[rowIndex].Cells[DISCONNECTEDLM].Tag =
                        new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), lmEntry.DisconnectedLandingMatrixID);
                }
            }
        }

        public void Canceled(object sender, EventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// Runs the steps in order and stops at the first one that sets Cancel: landing-matrix
        /// blank check, copy-back, schedule blank check, copy-back, kiosk index check, duplicate
        /// call-type check, and finally writing KioskIndex, DisconnectedMaskID and Enabled.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                // Marks every unfinished landing-matrix row before giving up, so the user sees all
                // of them at once.
                ValidateLandingMatrixCleanBlankRows(sender, args);
                if (args.CancelArgs.Cancel)
                {
                    return;
                }

                // Walks from the last row to the first, so removing a row never shifts rows still
                // to be visited. The Count > 0 guard is needed because a do-while runs its body
                // before testing.
                int indexRows = dataGridViewLandingMatrix.Rows.Count;

                if (indexRows > 0)
                {
                    do
                    {
                        DataGridViewRow row = dataGridViewLandingMatrix.Rows[indexRows - 1];
                        VeldadexESDOPConnectedDisconnectedLandingMatrix scheduledEntry = (VeldadexESDOPConnectedDisconnectedLandingMatrix)row.Tag;
                        DataGridViewCell cell = row.Cells[CALLTYPE];

                        if (cell != null)
                        {
                            object cellValue = cell.Value;
                            DataGridViewSelectionCell cellConnectedLM = row.Cells[CONNECTEDLM] as DataGridViewSelectionCell;

                            if (cellConnectedLM != null)
                            {
                                // A selection cell's Value is read as a ListViewItem. If it holds
                                // anything else, the as-cast yields null and the ID written below
                                // is 0.
                                ListViewItem sItemConnectedLM = cellConnectedLM.Value as ListViewItem;
                                DataGridViewSelectionCell cellDisconnectedLM = row.Cells[DISCONNECTEDLM] as DataGridViewSelectionCell;

                                if (cellDisconnectedLM != null)
                                {
                                    ListViewItem sItemDisconnectedLM = cellDisconnectedLM.Value as ListViewItem;

                                    if (cellValue != null)
                                    {
                                        // The call type is converted from whatever the cell holds,
                                        // whether text typed by the user or the int loaded from
                                        // the entry.
                                        scheduledEntry.CallType = Convert.ToInt32(cellValue);

                                        if (sItemConnectedLM != null)
                                        {
                                            // The picked object's ID is the first element of the
                                            // Values array of the ObjectKey in the ListViewItem's
                                            // Tag.
                                            scheduledEntry.ConnectedLandingMatrixID =
                                                (int)((object[])((ObjectKey)sItemConnectedLM.Tag).Values)[0];
                                        }
                                        else
                                        {
                                            // 0 is written when no ListViewItem is present, so a
                                            // row may keep one of its two landing matrices empty.
                                            scheduledEntry.ConnectedLandingMatrixID = 0;
                                        }

                                        if (sItemDisconnectedLM != null)
                                        {
                                            scheduledEntry.DisconnectedLandingMatrixID =
                                                (int)((object[])((ObjectKey)sItemDisconnectedLM.Tag).Values)[0];
                                        }
                                        else
                                        {
                                            scheduledEntry.DisconnectedLandingMatrixID = 0;
                                        }
                                    }
                                    else
                                    {
                                        // A row without a call type is dropped from both the grid
                                        // and the container.
                                        dataGridViewLandingMatrix.Rows.Remove(row);
                                        DataObject.Container.Remove(scheduledEntry);
                                    }
                                }
                            }
                        }
                        indexRows--;
                    }
                    while (indexRows != 0);
                }

                // Same all-rows marking for the schedule grid. It runs after the landing-matrix
                // copy-back, so a cancel here leaves the copied landing-matrix values on their
                // entries.
                ValidateCleanBlankRows(sender, args);

                if (args.CancelArgs.Cancel)
                {
                    return;
                }

                indexRows = dataGridViewScheduleLandingMap.Rows.Count;

                if (indexRows > 0)
                {
                    do
                    {
                        DataGridViewRow row = dataGridViewScheduleLandingMap.Rows[indexRows - 1];
                        VeldadexESLandingMatrixScheduleMap scheduledEntry = (VeldadexESLandingMatrixScheduleMap)row.Tag;
                        // Both schedule cells must hold ListViewItems for the entry to be updated.
                        ListViewItem sItemDefaultLandingFloor = ((DataGridViewSelectionCell)row.Cells[DEFAULTLANDING_COLUMN]).Value as ListViewItem;
                        ListViewItem sItemScheduleEntry = ((DataGridViewSelectionCell)row.Cells[SCHEDULE_COLUMN]).Value as ListViewItem;

                        if (sItemDefaultLandingFloor != null && sItemScheduleEntry != null)
                        {
                            // For example, picking a landing matrix with ID 12 and a TimeSpec with
                            // ID 4 stores LandingMatrixID 12 and ScheduleID 4.
                            int defaultLandingFloorIndex = (int)((object[])((ObjectKey)sItemDefaultLandingFloor.Tag).Values)[0];
                            int scheduleEntryIndex = (int)((object[])((ObjectKey)sItemScheduleEntry.Tag).Values)[0];
                            scheduledEntry.LandingMatrixID = defaultLandingFloorIndex;
                            scheduledEntry.ScheduleID = scheduleEntryIndex;
                        }
                        else
                        {
                            // Otherwise the row and its entry are removed from the grid and the
                            // container, not marked for deletion.
                            dataGridViewScheduleLandingMap.Rows.Remove(row);
                            DataObject.Container.Remove(scheduledEntry);
                        }

                        indexRows--;
                    }
                    while (indexRows != 0);
                }

                // Clears a kiosk-index error left from an earlier failed save before checking
                // again.
                ClearErrors();

                if (!ValidateKioskIndex())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }

                // Re-checks all rows, because CellValidating sees only cells the user actually
                // edited.
                if (!ValidateAllLandingMatrixCallType())
                {
                    args.CancelArgs.Cancel = true;
                    return;
                }

                // Joins the two boxes as "high:low". With txtKioskID3 = "3" and txtKioskID2 = "5"
                // the string "3:5" packs to 773 (0x0305).
                _VeldadexCCUREDOP.KioskIndex = SetKioskID(String.Concat(txtKioskID3.Text, ":", txtKioskID2.Text));
                _VeldadexCCUREDOP.DisconnectedMaskID = disconnectDOPID;
                // The DOP is always saved as enabled; InitializeControls hides the enabled check
                // box.
                _VeldadexCCUREDOP.Enabled = true;
            }
            catch (Exception ex)
            {
                // Exceptions from the parsing and casting above end up here, are written to the
                // event log and cancel the save.
                string errorMessage = string.Format(Globalization.CultureInfo.InvariantCulture, "Exception: VeldadexESEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                args.CancelArgs.Cancel = true;
            }
        }

        private void SetDisconnectMaskID()
        {
            try
            {
                // Keeps the mask object read when the editor loaded; Saving writes this value back
                // unchanged.
                disconnectDOPID = _VeldadexCCUREDOP.DisconnectedMaskID;
            }
            catch (DataServiceException dse)
            {
                throw dse;
            }
            catch (Exception ex)
            {
                string.Format(Globalization.CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        private void ValidateCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            // Marks a schedule row as unfinished when either its landing matrix or its schedule
            // cell has no value. All rows are checked, and Cancel is only ever set here, never
            // cleared.
            if (dataGridViewScheduleLandingMap.Rows.Count == 0)
            {
                return;
            }

            DataGridViewRowCollection rows = dataGridViewScheduleLandingMap.Rows;
            int indexRows = rows.Count;

            if (indexRows > 0)
            {
                do
                {
                    DataGridViewRow row = rows[indexRows - 1];

                    // Only null counts as blank here; Saving then drops rows whose values are not
                    // ListViewItems.
                    if (row.Cells[DEFAULTLANDING_COLUMN].Value == null ||
                        row.Cells[SCHEDULE_COLUMN].Value == null)
                    {
                        row.ErrorText = Properties.Resources.Veldadex_UnfinishedItems;
                        args.CancelArgs.Cancel = true;
                    }

                    indexRows--;
                }
                while (indexRows != 0);
            }
        }

        private void ValidateLandingMatrixCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            if (dataGridViewLandingMatrix.Rows.Count == 0)
            {
                return;
            }

            DataGridViewRowCollection rows = dataGridViewLandingMatrix.Rows;
            int indexRows = rows.Count;

            if (indexRows > 0)
            {
                do
                {
                    DataGridViewRow row = rows[indexRows - 1];

                    // A row is unfinished without a call type or with neither landing matrix; one
                    // of the two matrices is enough.
                    if (row.Cells[CALLTYPE].Value == null ||
                        (row.Cells[CONNECTEDLM].Value == null &&
                         row.Cells[DISCONNECTEDLM].Value == null))
                    {
                        row.ErrorText = Properties.Resources.Veldadex_UnfinishedItemsLM;
                        args.CancelArgs.Cancel = true;
                    }

                    // The cell Tags are tested too. They are set by the accept handlers or seeded
                    // when the grid is filled, so a row needs at least one tagged matrix cell.
                    if (row.Cells[CONNECTEDLM].Tag == null || row.Cells[CONNECTEDLM].Value == "")
                    {
                        if (row.Cells[DISCONNECTEDLM].Tag == null || row.Cells[DISCONNECTEDLM].Value == "")
                        {
                            row.ErrorText = Properties.Resources.Veldadex_UnfinishedItemsLM;
                            args.CancelArgs.Cancel = true;
                        }

                    }

                    // The call type must lie from 0 to 200 inclusive; "200" passes and "201" is
                    // flagged. A null value converts to 0 and passes this test, but the first test
                    // has already flagged it. Non-numeric text throws, which Saving's catch turns
                    // into a cancel.
                    if (Convert.ToInt32(row.Cells[CALLTYPE].Value) > 200 ||
                        Convert.ToInt32(row.Cells[CALLTYPE].Value) < 0)
                    {
                        row.ErrorText = Properties.Resources.Veldadex_CallTypeRange;
                        args.CancelArgs.Cancel = true;
                    }

                    indexRows--;
                }
                while (indexRows != 0);
            }
        }

        private bool ValidateLandingMatrixCallType(int rowIndex, string rowValue)
        {
            bool isValid = true;

            // True when no other row has the same call type text, with null cells skipped. With
            // call types 5, 7 and 5, checking row 0 against "5" finds row 2 and returns false. The
            // comparison is on text, so "05" and "5" count as different.
            if ((from DataGridViewRow row in dataGridViewLandingMatrix.Rows
                 where row.Cells[CALLTYPE].Value != null
                   && row.Cells[CALLTYPE].Value.ToString() == rowValue
                 where row.Index != rowIndex
                 select row).Any())
            {
                isValid = false;
            }

            return isValid;
        }

        private bool ValidateAllLandingMatrixCallType()
        {
            bool isValid = true;
            string tempValue = string.Empty;

            for (int row = 0; row < dataGridViewLandingMatrix.Rows.Count; row++)
            {
                // FormattedValue is never null for these cells, so an empty call type is compared
                // as an empty string.
                tempValue = dataGridViewLandingMatrix.Rows[row].Cells[CALLTYPE].FormattedValue.ToString();
                if (!ValidateLandingMatrixCallType(row, tempValue))
                {
                    isValid = false;
                    MessageBox.Show(String.Format(Properties.Resources.Veldadex_DublicateCallType, tempValue));
                    // Stops at the first duplicate, so only one message box appears even when
                    // several call types repeat.
                    break;
                }
            }

            return isValid;
        }

        public TabControl CrossfireControlTabControl
        {
            get { return tabControlKiosk; }
        }
        #endregion

        /// <summary>
        /// Set KioskIndex according to format of FF:XX (topbyte:bottombyte)
        /// </summary>
        /// <param name="kioskID">formatted by :</param>
        private short SetKioskID(string kioskID)
        {
            // Expects "high:low" as built in Saving. Each part must parse as a byte (0 to 255); a
            // missing part or bad number throws.
            string[] parts = kioskID.Split(new[] { ':' });
            byte[] id = new byte[2];

            for (int i = 0; i < 2; i++)
            {
                // Reverses the parts so id[0] is the low byte and id[1] the high byte. "3:5" gives
                // id = {5, 3}.
                id[i] = byte.Parse(parts[1 - i]);
            }

            // On a little-endian machine {5, 3} reads back as 0x0305 = 773. A high byte of 128 or
            // more gives a negative short, for example "200:1" gives -14335.
            return BitConverter.ToInt16(id, 0);
        }

        private void ClearErrors()
        {
            // Clears only the kiosk-index error; row error texts are cleared when a row is edited
            // again.
            VeldadexKioskerrorProvider.SetError(txtKioskID3, null);
        }

        private void toolStripButtonLandingMatrixAdd_Click(object sender, EventArgs e)
        {
            // Creates a new landing-matrix entry, adds it to the container, and links it to a new
            // empty row through the row Tag.
            VeldadexESDOPConnectedDisconnectedLandingMatrix kmapRow = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.CreateObject(typeof(VeldadexESDOPConnectedDisconnectedLandingMatrix)) as VeldadexESDOPConnectedDisconnectedLandingMatrix;
            DataObject.Container.Add(kmapRow);
            int rowIndex = dataGridViewLandingMatrix.Rows.Add();
            dataGridViewLandingMatrix.Rows[rowIndex].Tag = kmapRow;

            if (dataGridViewLandingMatrix.Rows.Count > 0)
                toolStripButtonRemove.Enabled = true;
            else
                toolStripButtonRemove.Enabled = false;
        }

        private void toolStripButtonLandingMatrixRemove_Click(object sender, EventArgs e)
        {
            if (dataGridViewLandingMatrix.SelectedRows.Count == 0)
            {
                return;
            }

            foreach (DataGridViewRow row in dataGridViewLandingMatrix.SelectedRows)
            {
                VeldadexESDOPConnectedDisconnectedLandingMatrix scheduledEntry = row.Tag as VeldadexESDOPConnectedDisconnectedLandingMatrix;

                // Stored entries are flagged for deletion and kept in the container; entries
                // created in this session are taken out.
                if (row.Tag != null && scheduledEntry.State != ObjectState.Create)
                {
                    scheduledEntry.MarkForDeletion = true;
                }
                else
                {
                    DataObject.Container.Remove(scheduledEntry);
                }
                dataGridViewLandingMatrix.Rows.Remove(row);
            }

            if (dataGridViewLandingMatrix.Rows.Count > 0)
                toolStripButtonRemove.Enabled = true;
            else
                toolStripButtonRemove.Enabled = false;
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, binding source and error provider created with it, so
            // disposing it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container that owns the components created with it in InitializeComponent; Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControlKiosk;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label lblDoorName;
        private System.Windows.Forms.Label lblKioskID;
        private System.Windows.Forms.Label lblLandingID;
        private System.Windows.Forms.Label lblElevatorSystemID;
        private System.Windows.Forms.ToolTip VeldadexKiosktoolTip;
        /// <summary>
        /// Supplies the DOP to the door name selection, whose Text is bound to DOPDoorName.
        /// </summary>
        private System.Windows.Forms.BindingSource VeldadexKioskbindingSource;
        private System.Windows.Forms.ErrorProvider VeldadexKioskerrorProvider;
        private System.Windows.Forms.HelpProvider VeldadexKioskhelpProvider;
        /// <summary>
        /// txtKioskID3 holds the kiosk index's high byte and txtKioskID2 its low byte.
        /// </summary>
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtKioskID3;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtKioskID2;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtLandingID;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtElevatorSystemID;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlDoorName;
        private System.Windows.Forms.TabPage tabPageLM;
        private System.Windows.Forms.TabPage tabPageSchedule;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBoxScheduleLandingMap;
        /// <summary>
        /// Two selection columns, landing matrix then schedule, matching DEFAULTLANDING_COLUMN and
        /// SCHEDULE_COLUMN.
        /// </summary>
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewScheduleLandingMap;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn ColumnLandingIndex;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn ColumnSchedule;
        private System.Windows.Forms.ToolStrip toolStripVeldadexESFloorMap;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddScheduleLanding;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveScheduleLanding;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBox1;
        /// <summary>
        /// AllowUserToAddRows is false, so rows come only from the setter and the add button.
        /// </summary>
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewLandingMatrix;
        private System.Windows.Forms.ToolStrip toolStripLandingMatrix;
        private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.DataGridViewTextBoxColumn CallType;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn dataGridViewSelectionColumn1;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn dataGridViewSelectionColumn2;

        /// <summary>
        /// Builds the layout. It leaves every selection column's ObjectType null for LayoutControl
        /// to fill, and hooks the add and remove buttons and the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VeldadexDOPEditor));
            tabControlKiosk = new System.Windows.Forms.TabControl();
            tabPageGeneral = new System.Windows.Forms.TabPage();
            tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            selectionControlDoorName = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            VeldadexKioskbindingSource = new System.Windows.Forms.BindingSource(components);
            lblDoorName = new System.Windows.Forms.Label();
            tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            txtKioskID2 = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            lblLine = new System.Windows.Forms.Label();
            txtKioskID3 = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            lblKioskID = new System.Windows.Forms.Label();
            tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            txtElevatorSystemID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            txtLandingID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            lblElevatorSystemID = new System.Windows.Forms.Label();
            lblLandingID = new System.Windows.Forms.Label();
            tabPageLM = new System.Windows.Forms.TabPage();
            groupBox1 = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            dataGridViewLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            CallType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewSelectionColumn1 = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn();
            dataGridViewSelectionColumn2 = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn();
            toolStripLandingMatrix = new System.Windows.Forms.ToolStrip();
            toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            tabPageSchedule = new System.Windows.Forms.TabPage();
            groupBoxScheduleLandingMap = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            dataGridViewScheduleLandingMap = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            ColumnLandingIndex = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn();
            ColumnSchedule = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn();
            toolStripVeldadexESFloorMap = new System.Windows.Forms.ToolStrip();
            toolStripButtonAddScheduleLanding = new System.Windows.Forms.ToolStripButton();
            toolStripButtonRemoveScheduleLanding = new System.Windows.Forms.ToolStripButton();
            VeldadexKiosktoolTip = new System.Windows.Forms.ToolTip(components);
            VeldadexKioskerrorProvider = new System.Windows.Forms.ErrorProvider(components);
            VeldadexKioskhelpProvider = new System.Windows.Forms.HelpProvider();
            tabControlKiosk.SuspendLayout();
            tabPageGeneral.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(VeldadexKioskbindingSource)).BeginInit();
            tableLayoutPanel5.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            tabPageLM.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewLandingMatrix)).BeginInit();
            toolStripLandingMatrix.SuspendLayout();
            tabPageSchedule.SuspendLayout();
            groupBoxScheduleLandingMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewScheduleLandingMap)).BeginInit();
            toolStripVeldadexESFloorMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(VeldadexKioskerrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlKiosk
            // 
            tabControlKiosk.Controls.Add(tabPageGeneral);
            tabControlKiosk.Controls.Add(tabPageLM);
            tabControlKiosk.Controls.Add(tabPageSchedule);
            resources.ApplyResources(tabControlKiosk, "tabControlKiosk");
            tabControlKiosk.Name = "tabControlKiosk";
            tabControlKiosk.SelectedIndex = 0;
            VeldadexKioskhelpProvider.SetShowHelp(tabControlKiosk, ((bool)(resources.GetObject("tabControlKiosk.ShowHelp"))));
            // 
            // tabPageGeneral
            // 
            tabPageGeneral.Controls.Add(tableLayoutPanel6);
            tabPageGeneral.Controls.Add(tableLayoutPanel5);
            tabPageGeneral.Controls.Add(tableLayoutPanel4);
            resources.ApplyResources(tabPageGeneral, "tabPageGeneral");
            tabPageGeneral.Name = "tabPageGeneral";
            tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(tableLayoutPanel6, "tableLayoutPanel6");
            tableLayoutPanel6.Controls.Add(selectionControlDoorName, 1, 0);
            tableLayoutPanel6.Controls.Add(lblDoorName, 0, 0);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // selectionControlDoorName
            // 
            resources.ApplyResources(selectionControlDoorName, "selectionControlDoorName");
            selectionControlDoorName.ClientComp = null;
            selectionControlDoorName.DataBindings.Add(new System.Windows.Forms.Binding("Text", VeldadexKioskbindingSource, "DOPDoorName", true));
            selectionControlDoorName.GlobalOnlyOverride = false;
            selectionControlDoorName.GroupWhereClause = null;
            selectionControlDoorName.Name = "selectionControlDoorName";
            selectionControlDoorName.ReadOnly = false;
            selectionControlDoorName.SelectionColumns = null;
            VeldadexKioskhelpProvider.SetShowHelp(selectionControlDoorName, ((bool)(resources.GetObject("selectionControlDoorName.ShowHelp"))));
            selectionControlDoorName.ValidPropertyList = new string[0];
            selectionControlDoorName.WhereClause = "Template=0";
            // 
            // lblDoorName
            // 
            resources.ApplyResources(lblDoorName, "lblDoorName");
            lblDoorName.Name = "lblDoorName";
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(tableLayoutPanel5, "tableLayoutPanel5");
            tableLayoutPanel5.Controls.Add(txtKioskID2, 1, 0);
            tableLayoutPanel5.Controls.Add(lblLine, 2, 0);
            tableLayoutPanel5.Controls.Add(txtKioskID3, 3, 0);
            tableLayoutPanel5.Controls.Add(lblKioskID, 0, 0);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            VeldadexKioskhelpProvider.SetShowHelp(tableLayoutPanel5, ((bool)(resources.GetObject("tableLayoutPanel5.ShowHelp"))));
            // 
            // txtKioskID2
            // 
            resources.ApplyResources(txtKioskID2, "txtKioskID2");
            txtKioskID2.Name = "txtKioskID2";
            VeldadexKioskhelpProvider.SetShowHelp(txtKioskID2, ((bool)(resources.GetObject("txtKioskID2.ShowHelp"))));
            // 
            // lblLine
            // 
            resources.ApplyResources(lblLine, "lblLine");
            lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblLine.Name = "lblLine";
            // 
            // txtKioskID3
            // 
            resources.ApplyResources(txtKioskID3, "txtKioskID3");
            txtKioskID3.Name = "txtKioskID3";
            VeldadexKioskhelpProvider.SetShowHelp(txtKioskID3, ((bool)(resources.GetObject("txtKioskID3.ShowHelp"))));
            // 
            // lblKioskID
            // 
            resources.ApplyResources(lblKioskID, "lblKioskID");
            lblKioskID.Name = "lblKioskID";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(tableLayoutPanel4, "tableLayoutPanel4");
            tableLayoutPanel4.Controls.Add(txtElevatorSystemID, 1, 0);
            tableLayoutPanel4.Controls.Add(txtLandingID, 1, 1);
            tableLayoutPanel4.Controls.Add(lblElevatorSystemID, 0, 0);
            tableLayoutPanel4.Controls.Add(lblLandingID, 0, 1);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // txtElevatorSystemID
            // 
            resources.ApplyResources(txtElevatorSystemID, "txtElevatorSystemID");
            txtElevatorSystemID.Name = "txtElevatorSystemID";
            VeldadexKioskhelpProvider.SetShowHelp(txtElevatorSystemID, ((bool)(resources.GetObject("txtElevatorSystemID.ShowHelp"))));
            // 
            // txtLandingID
            // 
            resources.ApplyResources(txtLandingID, "txtLandingID");
            txtLandingID.Name = "txtLandingID";
            VeldadexKioskhelpProvider.SetShowHelp(txtLandingID, ((bool)(resources.GetObject("txtLandingID.ShowHelp"))));
            // 
            // lblElevatorSystemID
            // 
            resources.ApplyResources(lblElevatorSystemID, "lblElevatorSystemID");
            lblElevatorSystemID.Name = "lblElevatorSystemID";
            // 
            // lblLandingID
            // 
            resources.ApplyResources(lblLandingID, "lblLandingID");
            lblLandingID.Name = "lblLandingID";
            // 
            // tabPageLM
            // 
            tabPageLM.Controls.Add(groupBox1);
            resources.ApplyResources(tabPageLM, "tabPageLM");
            tabPageLM.Name = "tabPageLM";
            tabPageLM.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(dataGridViewLandingMatrix);
            groupBox1.Controls.Add(toolStripLandingMatrix);
            groupBox1.ExtValue = 0L;
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            VeldadexKioskhelpProvider.SetShowHelp(groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            groupBox1.TabStop = false;
            // 
            // dataGridViewLandingMatrix
            // 
            dataGridViewLandingMatrix.AllowUserToAddRows = false;
            dataGridViewLandingMatrix.AllowUserToDeleteRows = false;
            dataGridViewLandingMatrix.AllowUserToResizeRows = false;
            dataGridViewLandingMatrix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewLandingMatrix.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            CallType,
            dataGridViewSelectionColumn1,
            dataGridViewSelectionColumn2});
            dataGridViewLandingMatrix.ControlChanged = true;
            resources.ApplyResources(dataGridViewLandingMatrix, "dataGridViewLandingMatrix");
            dataGridViewLandingMatrix.Name = "dataGridViewLandingMatrix";
            VeldadexKioskhelpProvider.SetShowHelp(dataGridViewLandingMatrix, ((bool)(resources.GetObject("dataGridViewLandingMatrix.ShowHelp"))));
            VeldadexKiosktoolTip.SetToolTip(dataGridViewLandingMatrix, resources.GetString("dataGridViewLandingMatrix.ToolTip"));
            // 
            // CallType
            // 
            CallType.Name = "CallType";
            resources.ApplyResources(CallType, "CallType");
            // 
            // dataGridViewSelectionColumn1
            // 
            dataGridViewSelectionColumn1.DialogType = default(SelectionControlType);
            dataGridViewSelectionColumn1.EnableGroupButton = true;
            dataGridViewSelectionColumn1.EnableNewButton = false;
            dataGridViewSelectionColumn1.GlobalOnlyOverride = false;
            dataGridViewSelectionColumn1.IsTemplate = false;
            dataGridViewSelectionColumn1.LocalOnly = false;
            dataGridViewSelectionColumn1.Name = "dataGridViewSelectionColumn1";
            dataGridViewSelectionColumn1.NoFilter = false;
            dataGridViewSelectionColumn1.ObjectType = null;
            dataGridViewSelectionColumn1.SelectionColumns = null;
            dataGridViewSelectionColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            dataGridViewSelectionColumn1.WhereArgs = null;
            dataGridViewSelectionColumn1.WhereClause = "Template = 0";
            resources.ApplyResources(dataGridViewSelectionColumn1, "dataGridViewSelectionColumn1");
            // 
            // dataGridViewSelectionColumn2
            // 
            dataGridViewSelectionColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewSelectionColumn2.DialogType = default(SelectionControlType);
            dataGridViewSelectionColumn2.EnableGroupButton = true;
            dataGridViewSelectionColumn2.EnableNewButton = false;
            dataGridViewSelectionColumn2.GlobalOnlyOverride = false;
            dataGridViewSelectionColumn2.IsTemplate = false;
            dataGridViewSelectionColumn2.LocalOnly = false;
            dataGridViewSelectionColumn2.Name = "dataGridViewSelectionColumn2";
            dataGridViewSelectionColumn2.NoFilter = false;
            dataGridViewSelectionColumn2.ObjectType = null;
            dataGridViewSelectionColumn2.SelectionColumns = null;
            dataGridViewSelectionColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            dataGridViewSelectionColumn2.WhereArgs = null;
            dataGridViewSelectionColumn2.WhereClause = "Template = 0";
            // 
            // toolStripLandingMatrix
            // 
            toolStripLandingMatrix.BackColor = System.Drawing.Color.Transparent;
            toolStripLandingMatrix.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripButtonAdd,
            toolStripButtonRemove});
            resources.ApplyResources(toolStripLandingMatrix, "toolStripLandingMatrix");
            toolStripLandingMatrix.Name = "toolStripLandingMatrix";
            VeldadexKioskhelpProvider.SetShowHelp(toolStripLandingMatrix, ((bool)(resources.GetObject("toolStripLandingMatrix.ShowHelp"))));
            toolStripLandingMatrix.TabStop = true;
            // 
            // toolStripButtonAdd
            // 
            toolStripButtonAdd.Image = Properties.Resources.Add_ico;
            resources.ApplyResources(toolStripButtonAdd, "toolStripButtonAdd");
            toolStripButtonAdd.Name = "toolStripButtonAdd";
            toolStripButtonAdd.Click += new System.EventHandler(toolStripButtonLandingMatrixAdd_Click);
            // 
            // toolStripButtonRemove
            // 
            toolStripButtonRemove.Image = Properties.Resources.Add_ico;
            resources.ApplyResources(toolStripButtonRemove, "toolStripButtonRemove");
            toolStripButtonRemove.Name = "toolStripButtonRemove";
            toolStripButtonRemove.Click += new System.EventHandler(toolStripButtonLandingMatrixRemove_Click);
            // 
            // tabPageSchedule
            // 
            tabPageSchedule.Controls.Add(groupBoxScheduleLandingMap);
            resources.ApplyResources(tabPageSchedule, "tabPageSchedule");
            tabPageSchedule.Name = "tabPageSchedule";
            tabPageSchedule.UseVisualStyleBackColor = true;
            // 
            // groupBoxScheduleLandingMap
            // 
            groupBoxScheduleLandingMap.Controls.Add(dataGridViewScheduleLandingMap);
            groupBoxScheduleLandingMap.Controls.Add(toolStripVeldadexESFloorMap);
            groupBoxScheduleLandingMap.ExtValue = 0L;
            resources.ApplyResources(groupBoxScheduleLandingMap, "groupBoxScheduleLandingMap");
            groupBoxScheduleLandingMap.Name = "groupBoxScheduleLandingMap";
            VeldadexKioskhelpProvider.SetShowHelp(groupBoxScheduleLandingMap, ((bool)(resources.GetObject("groupBoxScheduleLandingMap.ShowHelp"))));
            groupBoxScheduleLandingMap.TabStop = false;
            // 
            // dataGridViewScheduleLandingMap
            // 
            dataGridViewScheduleLandingMap.AllowUserToAddRows = false;
            dataGridViewScheduleLandingMap.AllowUserToDeleteRows = false;
            dataGridViewScheduleLandingMap.AllowUserToResizeRows = false;
            dataGridViewScheduleLandingMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewScheduleLandingMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            ColumnLandingIndex,
            ColumnSchedule});
            dataGridViewScheduleLandingMap.ControlChanged = true;
            resources.ApplyResources(dataGridViewScheduleLandingMap, "dataGridViewScheduleLandingMap");
            dataGridViewScheduleLandingMap.Name = "dataGridViewScheduleLandingMap";
            VeldadexKioskhelpProvider.SetShowHelp(dataGridViewScheduleLandingMap, ((bool)(resources.GetObject("dataGridViewScheduleLandingMap.ShowHelp"))));
            VeldadexKiosktoolTip.SetToolTip(dataGridViewScheduleLandingMap, resources.GetString("dataGridViewScheduleLandingMap.ToolTip"));
            // 
            // ColumnLandingIndex
            // 
            ColumnLandingIndex.DialogType = default(SelectionControlType);
            ColumnLandingIndex.EnableGroupButton = true;
            ColumnLandingIndex.EnableNewButton = false;
            ColumnLandingIndex.GlobalOnlyOverride = false;
            resources.ApplyResources(ColumnLandingIndex, "ColumnLandingIndex");
            ColumnLandingIndex.IsTemplate = false;
            ColumnLandingIndex.LocalOnly = false;
            ColumnLandingIndex.Name = "ColumnLandingIndex";
            ColumnLandingIndex.NoFilter = false;
            ColumnLandingIndex.ObjectType = null;
            ColumnLandingIndex.SelectionColumns = null;
            ColumnLandingIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            ColumnLandingIndex.WhereArgs = null;
            ColumnLandingIndex.WhereClause = "Template = 0";
            // 
            // ColumnSchedule
            // 
            ColumnSchedule.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            ColumnSchedule.DialogType = default(SelectionControlType);
            ColumnSchedule.EnableGroupButton = true;
            ColumnSchedule.EnableNewButton = false;
            ColumnSchedule.GlobalOnlyOverride = false;
            resources.ApplyResources(ColumnSchedule, "ColumnSchedule");
            ColumnSchedule.IsTemplate = false;
            ColumnSchedule.LocalOnly = false;
            ColumnSchedule.Name = "ColumnSchedule";
            ColumnSchedule.NoFilter = false;
            ColumnSchedule.ObjectType = null;
            ColumnSchedule.SelectionColumns = null;
            ColumnSchedule.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            ColumnSchedule.WhereArgs = null;
            ColumnSchedule.WhereClause = "Template = 0";
            // 
            // toolStripVeldadexESFloorMap
            // 
            toolStripVeldadexESFloorMap.BackColor = System.Drawing.Color.Transparent;
            toolStripVeldadexESFloorMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripButtonAddScheduleLanding,
            toolStripButtonRemoveScheduleLanding});
            resources.ApplyResources(toolStripVeldadexESFloorMap, "toolStripVeldadexESFloorMap");
            toolStripVeldadexESFloorMap.Name = "toolStripVeldadexESFloorMap";
            VeldadexKioskhelpProvider.SetShowHelp(toolStripVeldadexESFloorMap, ((bool)(resources.GetObject("toolStripVeldadexESFloorMap.ShowHelp"))));
            toolStripVeldadexESFloorMap.TabStop = true;
            // 
            // toolStripButtonAddScheduleLanding
            // 
            toolStripButtonAddScheduleLanding.Image = Properties.Resources.Add_ico;
            resources.ApplyResources(toolStripButtonAddScheduleLanding, "toolStripButtonAddScheduleLanding");
            toolStripButtonAddScheduleLanding.Name = "toolStripButtonAddScheduleLanding";
            toolStripButtonAddScheduleLanding.Click += new System.EventHandler(toolStripButtonAddScheduleLanding_Click);
            // 
            // toolStripButtonRemoveScheduleLanding
            // 
            toolStripButtonRemoveScheduleLanding.Image = Properties.Resources.Add_ico;
            resources.ApplyResources(toolStripButtonRemoveScheduleLanding, "toolStripButtonRemoveScheduleLanding");
            toolStripButtonRemoveScheduleLanding.Name = "toolStripButtonRemoveScheduleLanding";
            toolStripButtonRemoveScheduleLanding.Click += new System.EventHandler(toolStripButtonRemoveScheduleLanding_Click);
            // 
            // VeldadexKioskerrorProvider
            // 
            VeldadexKioskerrorProvider.ContainerControl = this;
            // 
            // VeldadexDOPEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(tabControlKiosk);
            this.Name = "VeldadexDOPEditor";
            VeldadexKioskhelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(VeldadexDOPEditor_Load);
            tabControlKiosk.ResumeLayout(false);
            tabPageGeneral.ResumeLayout(false);
            tableLayoutPanel6.ResumeLayout(false);
            tableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(VeldadexKioskbindingSource)).EndInit();
            tableLayoutPanel5.ResumeLayout(false);
            tableLayoutPanel5.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            tabPageLM.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewLandingMatrix)).EndInit();
            toolStripLandingMatrix.ResumeLayout(false);
            toolStripLandingMatrix.PerformLayout();
            tabPageSchedule.ResumeLayout(false);
            groupBoxScheduleLandingMap.ResumeLayout(false);
            groupBoxScheduleLandingMap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewScheduleLandingMap)).EndInit();
            toolStripVeldadexESFloorMap.ResumeLayout(false);
            toolStripVeldadexESFloorMap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(VeldadexKioskerrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
