/*
 * Edits the call-type rows of a DOP clearance landing matrix object in a grid, along with its
 * RCGIF call type, home floor and home floor side. The host first assigns DataObject, which binds
 * the object to the form and fills one grid row per landing matrix map in its container. Load then
 * looks up the elevator system and fills labels and limits. While the user edits, cell editors
 * restrict typing, open a lift picker dialog, or pick a landing matrix object. On Saving, rows are
 * validated, then copied back into their maps (incomplete rows are dropped), and the radio buttons
 * and call type value are written to the object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Client.Veldadex.GridView;
using BRAVEBEX.Enterprise.Client.Veldadex.Properties;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using DataGridView = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView;
using ListViewItem = System.Windows.Forms.ListViewItem;
using RadioButton = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton;
using TextBox = System.Windows.Forms.TextBox;
using DataGridViewCell = System.Windows.Forms.DataGridViewCell;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// Veldadex DOP Clearance Landing Matrix Editor 
    /// </summary>
    public partial class VeldadexDOPClearanceLandingMatrixEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Column indexes in the grid; they must match the order in which the designer adds the
        /// CallType, Lifts, LandingMatrix and Priority columns.
        /// </summary>
        private const int CALLTYPE = 0;
        private const int LiftsColumn = 1;
        private const int LandingmatrixColumn = 2;
        private const int PRIORITY = 3;
        /// <summary>
        /// Lift picker dialog currently open for the Lifts cell; lifts_FormClosing reads its
        /// selection back.
        /// </summary>
        private GridView.frmLifts lifts;
        /// <summary>
        /// Lift number to check state map handed to the lift picker and replaced by its result when
        /// the picker closes.
        /// </summary>
        private Dictionary<int, CheckState> tempLiftsCollection;

        /// <summary>
        /// Veldadex DOP clearance landing matrix object
        /// </summary>
        public VeldadexCCUREDOPClearanceLandingMatrix VeldadexCcuredopClearanceLandingMatrix { get; set; }

        /// <summary>
        /// Veldadex ES object
        /// </summary>
        private VeldadexES _VeldadexEs = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public VeldadexDOPClearanceLandingMatrixEditor()
        {
            // LayoutControl runs after InitializeComponent because it changes controls and columns
            // the designer has just created.
            InitializeComponent();
            LayoutControl();
        }

        /// <summary>
        /// Loading the editor. Controls will be populated.
        /// </summary>
        private void VeldadexDOPClearanceLandingMatrixEditor_Load(object sender, EventArgs e)
        {
            // Reads the bound object, so DataObject must already have been assigned; a null object
            // here throws.
            if (VeldadexCcuredopClearanceLandingMatrix.Template)
                LoadTemplateEditor();

            // A new object has no elevator ID of its own yet, so the elevator system is found
            // through the parent object ID; an existing object uses its stored ElevatorObjectID.
            if (VeldadexCcuredopClearanceLandingMatrix.State == ObjectState.New)
            {
                var filter = "ObjectID = ?";
                object[] parameters = { VeldadexCcuredopClearanceLandingMatrix.ParentObjectID };

                 _VeldadexEs = ClientServerConnection.Instance.FindObject(typeof(VeldadexES), filter, parameters) as VeldadexES;
            }
            else
            {
                var filter = "ObjectID = ?";
                object[] parameters = { VeldadexCcuredopClearanceLandingMatrix.ElevatorObjectID };

                _VeldadexEs = ClientServerConnection.Instance.FindObject(typeof(VeldadexES), filter, parameters) as VeldadexES;
            }

            // Event handlers are attached only after the controls are initialized, and the Remove
            // button starts enabled only when the setter already produced rows.
            InitializeControls();
            dataGridViewCallType.EditingControlShowing +=
              new DataGridViewEditingControlShowingEventHandler(dataGridViewCallType_EditingControlShowing);
            dataGridViewCallType.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridViewCallType_CellFormatting);
            toolStripButtonRemoveCallType.Enabled = dataGridViewCallType.Rows.Count > 0;
        }

        /// <summary>
        /// Load data for template
        /// </summary>
        private void LoadTemplateEditor()
        {
            // Only hides the call type group; the grid still holds its rows and Saving still
            // processes them.
            groupBoxCallType.Visible = false;//temp solution, to hide the call type groupbox for template viewer
        }

        /// <summary>
        /// Sets the tooltip for the cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewCallType_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Each column gets its own tooltip text; the landing matrix column gets none. Each
            // check is on the column index, so header formatting would need a row index of zero or
            // more to reach the Rows lookup.
            if (e != null && e.ColumnIndex == CALLTYPE)
            {
                DataGridViewCell currentCell = dataGridViewCallType.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (currentCell != null) currentCell.ToolTipText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_CallType_ToolTip;
            }

            if (e != null && e.ColumnIndex == LiftsColumn)
            {
                DataGridViewCell currentCell = dataGridViewCallType.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (currentCell != null) currentCell.ToolTipText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_Lifts_ToolTip;
            }

            if (e != null && e.ColumnIndex == PRIORITY)
            {
                DataGridViewCell currentCell = dataGridViewCallType.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (currentCell != null) currentCell.ToolTipText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_Priority_ToolTip;
            }
        }

        /// <summary>
        /// Handles the editing control showing event of the datagridview.
        /// Restricts call type and priority input to digits, shows the lifts form for the lifts column
        /// and sets up the selection control for the landing matrix column.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Data to be passed to the method after cell editing has begun</param>
        private void dataGridViewCallType_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Clears any error text left on the row by ValidateCleanBlankRows as soon as the user
            // starts editing it again.
            if (dataGridViewCallType.CurrentRow != null)
            {
                dataGridViewCallType.CurrentRow.ErrorText = string.Empty;
            }

            // Call type and priority cells edit through a text box whose key presses are filtered
            // to digits.
            if (dataGridViewCallType.CurrentCell.ColumnIndex == CALLTYPE)
            {
                var editControl = (TextBox)e.Control;
                if (editControl != null)
                {
                    editControl.KeyPress += editControl_KeyPress;
                }
            }

            if (dataGridViewCallType.CurrentCell.ColumnIndex == PRIORITY)
            {
                var editControl = (TextBox)e.Control;
                if (editControl != null)
                {
                    editControl.KeyPress += editControl_KeyPress;
                }
            }

            // The Lifts cell is not typed into: its comma list is parsed into a map of checked
            // lifts and a modal picker is shown. For example, "1,4" becomes {1: Checked, 4:
            // Checked}. A non-numeric piece makes Convert.ToInt32 throw.
            if (dataGridViewCallType.CurrentCell.ColumnIndex == LiftsColumn)
            {
                tempLiftsCollection = new Dictionary<int, CheckState>();
                if (dataGridViewCallType.CurrentRow != null)
                {
                    var lifts = (string)dataGridViewCallType.CurrentRow.Cells[dataGridViewCallType.CurrentCell.ColumnIndex].Value;
                    if (lifts != null)
                    {
                        var lifts_split = lifts.Split(',');
                        if (lifts_split != null && lifts_split.Any())
                        {
                            foreach (var liftnumber in lifts_split)
                            {
                                tempLiftsCollection[Convert.ToInt32(liftnumber)] = CheckState.Checked;
                            }
                        }
                    }
                }

                // ShowDialog blocks until the picker closes, and the FormClosing handler writes
                // the result into the cell before this method returns.
                this.lifts = new GridView.frmLifts(tempLiftsCollection);
                this.lifts.FormClosing += lifts_FormClosing;
                this.lifts.ShowDialog();
            }
            // Landing matrix selection allows objects only, not groups, and the accept handler
            // stores the chosen key on the cell.
            if (dataGridViewCallType.CurrentCell.ColumnIndex == LandingmatrixColumn)
            {
                var selectionControl = (SelectionControl)e.Control;
                if (selectionControl != null)
                {
                    selectionControl.ObjectsEnabled = true;
                    selectionControl.EnableObjectsButton = true;
                    selectionControl.EnableGroupButton = false;
                    selectionControl.GroupsEnabled = false;
                    selectionControl.EnableGroupToolbar = true;
                    selectionControl.AcceptHandler += editControl_AcceptHandler;
                }
            }
        }

        /// <summary>
        /// Calls type key press event. Numbers are only allowed settings.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">key pressed information</param>
        private void editControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled discards the key, so only digits and control keys such as Backspace
            // reach the box; a minus sign can't be typed, which keeps values from being negative.
            e.Handled = (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar));
        }

        /// <summary>
        ///   Handles onclosing event of lifts form
        ///   Represents the lifts in the grid in the near format
        /// </summary>
        /// <param name = "sender">sender performing the closing</param>
        /// <param name = "e">event args</param>
        private void lifts_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Builds a comma list of the checked lifts in the dictionary's enumeration order,
            // counting down the checked total so no comma follows the last one. For example, {1:
            // Checked, 2: Unchecked, 4: Checked} gives a total of 2, then "1," and then "1,4".
            if (lifts != null)
            {
                // Stays null when nothing is checked, which leaves the cell empty so that
                // validation reports that a lift must be selected.
                string str = null;

                tempLiftsCollection = new Dictionary<int, CheckState>();
                tempLiftsCollection = lifts.LiftsCollection;

                var totalLifts = (from selection in lifts.LiftsCollection
                                  where selection.Value == CheckState.Checked
                                  select selection).Count();

                foreach (KeyValuePair<int, CheckState> kvp in lifts.LiftsCollection)
                {
                    if (kvp.Value == CheckState.Checked)
                    {
                        str += kvp.Key.ToString();
                        totalLifts--;

                        if (totalLifts != 0)
                        {
                            str += ",";
                        }
                    }
                }

                // The value is written inside a begin, refresh and end edit sequence so the grid
                // shows and commits the new text for the current cell.
                this.dataGridViewCallType.BeginEdit(false);

                if (dataGridViewCallType.CurrentRow != null)
                {
                    dataGridViewCallType.CurrentRow.Cells[dataGridViewCallType.CurrentCell.ColumnIndex].Value = str;
                }

                this.dataGridViewCallType.RefreshEdit();
                this.dataGridViewCallType.EndEdit();
            }
        }

        /// <summary>
        /// Fires when accepted is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void editControl_AcceptHandler(object sender, EventArgs e)
        {
            // The accept event can come from the selection control itself or from its inner text
            // box, in which case the control is that box's parent.
            SelectionControl ctrl;
            if (sender is SelectionControl)
                ctrl = sender as SelectionControl;
            else
                ctrl = (sender as TextBox).Parent as SelectionControl;

            if (ctrl != null)
            {
                // Keeps the chosen key on the cell's Tag; Saving reads the key from the cell's
                // Value instead.
                ObjectKey selectedObjectKey = ctrl.Value as ObjectKey;
                dataGridViewCallType.CurrentCell.Tag = selectedObjectKey;
            }
        }

        /// <summary>
        /// Layout the control in the code instead of designer
        /// Disable the groupbutton
        /// Set the edit mode
        /// </summary>
        private void LayoutControl()
        {
            // Groups are turned off for the clearance name selector here in addition to the
            // designer settings.
            selectionControlClearanceName.EnableGroupButton = false;
            selectionControlClearanceName.GroupsEnabled = false;

            // Full-row selection lets the Remove button act on whole rows; EditOnEnter opens the
            // cell editor, and so the lift picker, as soon as a cell is entered.
            dataGridViewCallType.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewCallType.EditMode = DataGridViewEditMode.EditOnEnter;

            // Makes the landing matrix column list default landing matrix objects in a list
            // dialog.
            LandingMatrix.ObjectType = typeof(VeldadexESDefaultLandingMatrix);
            LandingMatrix.DialogType = SelectionControlType.List;
        }

        /// <summary>
        /// Initializes labels in controls
        /// </summary>
        private void InitializeControls()
        {
            tabPageClearanceLM.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_TAB_General;
            lblClearanceID.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_lblClearanceID;
            lblHomeFloor.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_lblHomeFloor; 
            rdBoxFront.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_Kiosk_Front;
            rdBoxRear.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_Kiosk_Rear;
            CallType.HeaderText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.CallType;
            Lifts.HeaderText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Lifts;
            LandingMatrix.HeaderText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_LandingMatrix;
            Priority.HeaderText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Priority;
            // Relies on the host form having a control named "enabledCheckBox"; without it this
            // line throws.
            ParentForm.Controls["enabledCheckBox"].Visible = false;
            lblElevatorSystemID.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_Floor_lblElevatorSystem; 
            lblRCGIFCallType.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_RCGIF_CallType_Label;

            gbRCGIF.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.DOP_GRB_RCGIF;
            groupBoxCallType.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.DOP_GRB_ELI;

            var homeFloorSide = VeldadexCcuredopClearanceLandingMatrix.HomeFloorSide;

            // These limits replace the designer's: home floor goes from 0 to 255 instead of to 63,
            // and the call type range of 0 to 200 matches what ValidateCleanBlankRows accepts.
            numForFloors.Minimum = 0;
            numForFloors.Maximum = 255;

            numUDRCGIFCallType.Minimum = 0;
            numUDRCGIFCallType.Maximum = 200;

            // The designer already checks Front, so for any side other than REAR, Front stays
            // checked and Saving then stores FRONT.
            if (homeFloorSide == FloorSide.FRONT)
            {
                rdBoxFront.Checked = true;
            }

            else if (homeFloorSide == FloorSide.REAR)
            {
                rdBoxRear.Checked = true;
            }

            SetElevatorSystemName();
        }

        /// <summary>
        /// Set the  elevator system name in the text box
        /// </summary>
        private void SetElevatorSystemName()
        {
            try
            {
                int eliobjectid;
                // Uses the same ID choice as Load, then copies the found system's name, GUID and
                // object ID onto the object, so a new object gets its ElevatorObjectID here.
                if (VeldadexCcuredopClearanceLandingMatrix.State == ObjectState.New)
                {
                    eliobjectid = VeldadexCcuredopClearanceLandingMatrix.ParentObjectID;
                }
                else
                {
                    eliobjectid = VeldadexCcuredopClearanceLandingMatrix.ElevatorObjectID;
                }
                var filter = "ObjectID = ?";
                object[] parameters = { eliobjectid };

                VeldadexCCUREES ees = ClientServerConnection.Instance.FindObject(typeof(VeldadexCCUREES), filter, parameters) as VeldadexCCUREES;
                if (ees != null)
                {
                    txtElevatorSystemID.Text = ees.Name;
                    VeldadexCcuredopClearanceLandingMatrix.ElevatorGUID = ees.GUID;
                    VeldadexCcuredopClearanceLandingMatrix.ElevatorObjectID = ees.ObjectID;
                }
            }
            catch (DataServiceException ex)
            {
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                //ignore
                String.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Event called on the add click , adds a new veldadex map obhect to list of objects
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonAddCallType_Click(object sender, EventArgs e)
        {
            // The new map goes into the data object's container at once so that Saving and
            // IntializeGrid can find it, and the row's Tag links the row back to it.
            var newCallTypeMap =
                            (VeldadexESDOPClearanceLandingMatrixMap)ClientServerConnection.Instance.CreateObject(typeof(VeldadexESDOPClearanceLandingMatrixMap));

            DataObject.Container.Add(newCallTypeMap);
            var index = dataGridViewCallType.Rows.Add();
            dataGridViewCallType.Rows[index].Tag = newCallTypeMap;
            // New rows start at priority 255, the top of the 1 to 255 range that validation
            // accepts.
            dataGridViewCallType.Rows[index].Cells[PRIORITY].Value = 255;
            
            toolStripButtonRemoveCallType.Enabled = dataGridViewCallType.Rows.Count > 0;
        }
        
        /// <summary>
        /// Removes the call type row 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonRemoveCallType_Click(object sender, EventArgs e)
        {
            // Nothing is selected when the grid has no rows, so this return also covers the empty
            // grid.
            if (dataGridViewCallType.SelectedRows.Count == 0)
                return;
            foreach (DataGridViewRow row in dataGridViewCallType.SelectedRows)
            {
                var veldadexCallType = row.Tag as VeldadexESDOPClearanceLandingMatrixMap;

                // Maps that already exist on the server stay in the container and are flagged for
                // deletion so that the save removes them; maps never saved are only taken out of
                // the container.
                if (veldadexCallType != null && row.Tag != null && veldadexCallType.State != ObjectState.New)
                {
                    veldadexCallType.MarkForDeletion = true;
                }
                else
                {
                    DataObject.Container.Remove(veldadexCallType);
                }

                dataGridViewCallType.Rows.Remove(row);
            }

            toolStripButtonRemoveCallType.Enabled = dataGridViewCallType.Rows.Count > 0;
        }

        #region IClientComponentCore Members

        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // Builds a new behavior object on every read, with toolbar and default controls
                // shown, the form not resizable, and Save and New, Create Copy and the enabled
                // check box turned off.
                return new ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = false
                };
            }
        }

        public BindingSource ComponentBindingSource
        {
            get { return VeldadexDOPClearanceLMbindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return VeldadexDOPClearanceLMerrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return VeldadexDOPClearanceLMhelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return VeldadexDOPClearanceLMtoolTip; }
        }

        public IDataServiceObject DataObject
        {
            get
            {
                return this.VeldadexCcuredopClearanceLandingMatrix;
            }

            set
            {
                // Setting the data object rebinds the form and rebuilds the grid from the
                // container. It must happen before Load, which reads
                // VeldadexCcuredopClearanceLandingMatrix.
                VeldadexCcuredopClearanceLandingMatrix = value as VeldadexCCUREDOPClearanceLandingMatrix;
                VeldadexDOPClearanceLMbindingSource.DataSource = value;
                IntializeGrid();
            }
        }

        /// <summary>
        /// Fills grid with the set of call types , lifts and landing matrices already addedd for the dopclearancelandingmatrix object
        /// </summary>
        private void IntializeGrid()
        {
            // Rebuilds the grid from scratch, so assigning DataObject again discards unsaved row
            // edits; only landing matrix maps in the container become rows.
            dataGridViewCallType.Rows.Clear();
            foreach (var obj in DataObject.Container)
            {
                if (obj is VeldadexESDOPClearanceLandingMatrixMap)
                {
                    var map = obj as VeldadexESDOPClearanceLandingMatrixMap;

                    var rowindex = dataGridViewCallType.Rows.Add();
                    dataGridViewCallType.Rows[rowindex].Tag = map;

                    var cell = dataGridViewCallType.Rows[rowindex].Cells[CALLTYPE];
                    if (cell != null) cell.Value = map.CallType;

                    // The stored lift bytes are turned into a comma list of the non-zero entries.
                    // For example, [1, 0, 3, 0] gives "1," after index 0 and "1,3," after index 2;
                    // the last element adds nothing, and TrimEnd leaves "1,3". A trailing comma is
                    // left whenever a zero follows the last lift, which is why TrimEnd is needed.
                    if (map.Lifts != null)
                    {
                        var liftArray = (byte[])map.Lifts;
                        string lifts = null;
                        int i = liftArray.Length;

                        for (int j = 0; j < liftArray.Length; j++)
                        {
                            i--;
                            if (liftArray[j].ToString(CultureInfo.InvariantCulture) != "0")
                            {
                                lifts += liftArray[j].ToString();
                                if (i != 0)
                                {
                                    lifts += ",";
                                }
                            }
                        }

                        if (lifts != null)
                        {
                            lifts = lifts.TrimEnd(',');
                        }

                        var cell2 = dataGridViewCallType.Rows[rowindex].Cells[LiftsColumn];
                        if (cell2 != null) cell2.Value = lifts;
                    }

                    // The landing matrix cell gets an ObjectKey made from the map's landing matrix
                    // ID, which Saving later reads back from the cell's Value.
                    var cell3 = dataGridViewCallType.Rows[rowindex].Cells[LandingmatrixColumn] as DataGridViewSelectionCell;
                    cell3.Value = new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), map.LandingMatrixID);

                    var cell4 = dataGridViewCallType.Rows[rowindex].Cells[PRIORITY]; 
                    if(cell4!=null) cell4.Value = map.Priority;
                }
            }
        }

        public string HelpKeyWord
        {
            get
            {
                return @"Chapter11\Veldadex_DOP_Clearance_LandingMatrix_DB.htm";
            }
        }

        public string HelpNameSpace
        {
            get { return "help\\VELDADEX.chm"; }
        }

        #endregion

        #region IClientComponentControlEvents Members

        /// <summary>
        /// Runs when the host saves. Validation runs first and may cancel the save; otherwise every
        /// row is written back to its map and the header fields are set on the object. Any
        /// exception, including bad number formats or lifts out of range, cancels the save and
        /// shows its message.
        /// </summary>
        public void Saving(Object sender, SaveObjectEventArgs args)
        {
            try
            {
                //clean up and validate blank rows
                ValidateCleanBlankRows(sender, args);

                //check validity
                if (args.CancelArgs.Cancel) return;

                // Rows are walked from last to first so that removing a row does not shift the
                // indexes of rows still to be visited.
                var i = dataGridViewCallType.Rows.Count;

                if(i>0)
                {
                    do
                    {
                        var currentRow = dataGridViewCallType.Rows[i - 1];
                        var currentMap = (VeldadexESDOPClearanceLandingMatrixMap)currentRow.Tag;

                        var cell = currentRow.Cells[CALLTYPE];
                        if (cell != null)
                        {
                            var calltype = cell.Value;

                            var cell1 = currentRow.Cells[LiftsColumn];
                            if (cell1 != null)
                            {
                                var lifts = cell1.Value;

                                var selected = currentRow.Cells[LandingmatrixColumn] as DataGridViewSelectionCell;
                                if (selected != null)
                                {
                                    // The cell value is either a list item carrying the key in its
                                    // Tag (after a pick) or the ObjectKey itself (as set by
                                    // IntializeGrid).
                                    var item = selected.Value as System.Windows.Forms.ListViewItem;
                                    var key = item != null ? item.Tag as ObjectKey : selected.Value as ObjectKey;

                                    var cell2 = currentRow.Cells[PRIORITY];
                                    if (cell2 != null)
                                    {
                                        var priority = cell2.Value;

                                        if (priority != null && (key != null) && (lifts != null) && calltype != null)
                                        {
                                            currentMap.CallType = Convert.ToInt32(calltype);
                                            currentMap.Priority = Convert.ToInt32(priority);
                                            currentMap.Lifts = GetByteArray(lifts);
                                            // The landing matrix ID is the first key value of the
                                            // ObjectKey held in the selected item's Tag or in the cell.
                                            currentMap.LandingMatrixID = (int)((object[])(key.Values))[0];
                                        }
                                        else
                                        {
                                            // A row that lacks any of the four values is dropped
                                            // from both the grid and the container instead of
                                            // being saved.
                                            dataGridViewCallType.Rows.Remove(currentRow);
                                            DataObject.Container.Remove(currentMap);
                                        }
                                    }
                                }
                            }
                        }

                        i--;
                    } while (i != 0);
                }

                // Only the home floor side, folder ID and RCGIF call type are set by hand; the
                // home floor number is written through the binding source.
                var floorSide = FloorSide.None;
                if (rdBoxFront.Checked)
                {
                    floorSide = FloorSide.FRONT;
                }

                else if (rdBoxRear.Checked)
                {
                    floorSide = FloorSide.REAR;
                }

                VeldadexCcuredopClearanceLandingMatrix.HomeFloorSide = floorSide;
                VeldadexCcuredopClearanceLandingMatrix.FolderID = 0;
                VeldadexCcuredopClearanceLandingMatrix.RCGIFCallType = Convert.ToInt32(numUDRCGIFCallType.Value);
            }
            catch (Exception ex)
            {
                args.CancelArgs.Cancel = true;
                MessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// converts a comma seperated lift string to a byte array
        /// </summary>
        /// <param name="lifts">Comma Seperated "1,2"</param>
        /// <returns>Byte array </returns>
        private byte[] GetByteArray(Object lifts)
        {
            // Builds a 200-byte array in which each selected lift is stored under its own number
            // at index lift minus 1. For example, "1,3" sets index 0 to 1 and index 2 to 3, and
            // IntializeGrid reverses this by reading back the non-zero bytes. A lift of 0 or above
            // 200 throws an index error, which Saving turns into a canceled save.
            var liftByteArray = new byte[200];
            // Strings longer than one character, such as "12" or "1,3", go through Split; a single
            // character such as "5" is converted directly.
            if (lifts.ToString().Trim().Count() > 1)
            {
                foreach (int j in lifts.ToString().Split(',').Select(n => Convert.ToInt32(n)).ToArray())
                {
                    liftByteArray[j - 1] = (byte)j;
                }
            }
            else
            {
                int u = Convert.ToInt32(lifts.ToString());
                liftByteArray[u - 1] = (byte)u;
            }
            return liftByteArray;
        }

        /// <summary>
        /// Clean the blank rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ValidateCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            // Only marks problems and cancels the save; it does not remove rows. Because each
            // failing check overwrites the row's ErrorText, the row shows the message of the last
            // failing check. For example, a row whose call type is 300 and whose priority is empty
            // shows the priority message.
            if (dataGridViewCallType.Rows.Count == 0)
            {
                return;
            }

            var rowCollection = dataGridViewCallType.Rows;
            var i = rowCollection.Count;

            if (i > 0)
            {
                do
                {
                    var row = rowCollection[i - 1];
                    // Call type must be present and between 0 and 200; non-numeric text makes
                    // Convert.ToInt32 throw, which reaches Saving's catch.
                    if (row.Cells[CALLTYPE].Value == null || String.IsNullOrWhiteSpace(row.Cells[CALLTYPE].Value.ToString()) || Convert.ToInt32(row.Cells[CALLTYPE].Value) > 200 || Convert.ToInt32(row.Cells[CALLTYPE].Value) < 0)
                    {
                        row.ErrorText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_CallTypeRange;
                        args.CancelArgs.Cancel = true;
                    }

                    if (row.Cells[LiftsColumn].Value == null || String.IsNullOrWhiteSpace(row.Cells[LiftsColumn].Value.ToString()))
                    {
                        row.ErrorText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Lift_SelectLift;
                        args.CancelArgs.Cancel = true;
                    }

                    // An empty landing matrix cell fails here, and so does a value whose text is
                    // blank.
                    if (row.Cells[LandingmatrixColumn].Value == null || String.IsNullOrWhiteSpace(row.Cells[LandingmatrixColumn].Value.ToString()))
                    {
                        row.ErrorText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_UnfinishedItemsLM;
                        args.CancelArgs.Cancel = true;
                    }

                    // Priority must be present and between 1 and 255, so the default of 255 set by
                    // the Add button passes.
                    if (row.Cells[PRIORITY].Value == null || String.IsNullOrWhiteSpace(row.Cells[PRIORITY].Value.ToString()) || Convert.ToInt32(row.Cells[PRIORITY].Value) > 255 || Convert.ToInt32(row.Cells[PRIORITY].Value) < 1)
                    {
                        row.ErrorText = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Priority_Range;
                        args.CancelArgs.Cancel = true;
                    }
                    i--;
                } while (i != 0);
            }
        }

        /// <summary>
        /// Nothing needs doing after a save or a cancel; the grid keeps its rows as they are.
        /// </summary>
        public void Saved(Object sender, SaveObjectEventArgs args)
        {
        }

        public void Canceled(Object sender, EventArgs args)
        {
        }

        #endregion
    }
}
