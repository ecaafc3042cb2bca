/*
 * Edits, in a grid, the door-map child objects held in the container of an
 * OTISCCUREElevatorDirectCall object; each row pairs a personnel group with a set of TD flags
 * packed into one byte. The caller sets DataObject first, which binds the object and fills the
 * grid from its container. Load then refuses a second new object for an elevator system that
 * already has one, applies resource texts, and copies the parent OTISCCUREES name and identifiers
 * onto the edited object. The Add and Remove buttons keep grid rows and container objects in step
 * through each row's Tag. Saving validates the rows, then writes each row's group ID into DoorID
 * and its packed flags into TerminalID.
 */
namespace BRAVEBEX.Enterprise.Client.OTIS.GUIScreens
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Common.ElevatorObjects;
    using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
    using Properties = BRAVEBEX.Enterprise.Client.OTIS.Properties;

    /// <summary>
    /// User control for mapping personnel groups to elevator user types.
    /// </summary>
    public class OTISUserTypeEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Index into ObjectKey.Values where a selected group's numeric ID sits;
        /// ValidateCleanBlankRows reads it through this name, while Saving uses the literal 0.
        /// </summary>
        private const int PersonalGroup = 0;

        /// <summary>
        /// The object being edited, set only through the DataObject setter and null until then, so
        /// Load and IntializeGrid need DataObject set first; its Container holds the door-map
        /// objects that grid rows reference through their Tag.
        /// </summary>
        private OTISCCUREElevatorDirectCall otisccureElevatorDirectCall;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControlUserType;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBoxScheduleLandingMap;
        /// <summary>
        /// Column order is fixed by InitializeComponent: 0 is the group selection, 1 the read-only
        /// Standard column, and 2 to 7 are TD04 through TD80. Saving and IntializeGrid address
        /// cells by these indexes, and indexes 2 to 7 match bit positions 2 to 7 of TerminalID.
        /// </summary>
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewUserTypeMap;
        private System.Windows.Forms.ToolStrip toolStripOTISUserType;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDoor;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveDoor;
        private System.Windows.Forms.HelpProvider OTISUserTypeChelpProvider;
        /// <summary>
        /// Its DataSource is the edited object, set in the DataObject setter and exposed through
        /// ComponentBindingSource.
        /// </summary>
        private System.Windows.Forms.BindingSource OTISUserTypebindingSource;
        private System.Windows.Forms.ErrorProvider OTISUserTypeCerrorProvider;
        private System.Windows.Forms.ToolTip OTISUserTypetoolTip;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtElevatorSystemID;
        private System.Windows.Forms.Label lblElevatorName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn7;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn ColumnPersonelGroup;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnStandard;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnTD04;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnTD08;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnTD10;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnTD20;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnTD40;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnTD80;

        /// <summary>
        /// Initializes a new instance of the <see cref="OTISUserTypeEditor"/> class.
        /// </summary>
        public OTISUserTypeEditor()
        {
            // Designer controls must exist first, because LayoutControl changes properties of the
            // grid and group column that InitializeComponent creates.
            this.InitializeComponent();

            this.LayoutControl();
        }

        /// <summary>
        /// Layout the control.
        /// </summary>
        private void LayoutControl()
        {
            // Full-row selection fills SelectedRows, which the Remove button works on; EditOnEnter
            // opens the cell editor, including the group selection control, as soon as a cell gets
            // focus.
            this.dataGridViewUserTypeMap.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewUserTypeMap.EditMode = DataGridViewEditMode.EditOnEnter;

            // Group type
            this.ColumnPersonelGroup.ObjectType = typeof(LanneDex.CrossFire.Common.Objects.Group);
            // These settings replace the designer values of the same column (DialogType Default,
            // WhereClause "Template = 0"), because this runs after InitializeComponent.
            this.ColumnPersonelGroup.EnableGroupButton = true;
            this.ColumnPersonelGroup.DialogType = SelectionControlType.GroupOnly;
            // Limits the picker to groups whose GroupType is the full type name, giving GroupType
            // = 'LanneDex.NextGen.Common.SecurityObjects.Personnel'.
            this.ColumnPersonelGroup.WhereClause = "GroupType = '" + typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel).ToString() + "'";
        }

        /// <summary>
        /// Load form events.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event argument</param>
        private void OTISUserTypeEditor_Load(object sender, EventArgs e)
        {
            // InitializeControls may close the form for a duplicate new object and return early,
            // but the steps below in this handler still run afterwards; it also reads the edited
            // object's State, so DataObject must already be set.
            this.InitializeControls();
            // Also writes ElevatorGUID, PartitionID and ElevatorObjectID onto the edited object,
            // so those values are present before any save.
            this.SetElevatorSystemName();
            // Lets the group cell's editor be restricted to group picking each time it is shown.
            this.dataGridViewUserTypeMap.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewUserTypeMap_EditingControlShowing);
            // IntializeGrid has already filled the rows, so Remove starts disabled when the
            // container held no door maps.
            this.toolStripButtonRemoveDoor.Enabled = this.dataGridViewUserTypeMap.Rows.Count > 0;
        }

        /// <summary>
        /// Editing Control Showing Data Grid View events.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">The event argument</param>
        private void dataGridViewUserTypeMap_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only column 0, the personnel group column, gets a selection control; checkbox
            // columns pass through untouched.
            if (this.dataGridViewUserTypeMap.CurrentCell.ColumnIndex == 0)
            {
                // The as cast yields null for any other editor type, so the settings below are
                // skipped then.
                SelectionControl selectionControl = e.Control as SelectionControl;

                if (selectionControl != null)
                {
                    // Turns off picking individual objects and leaves only group picking, matching
                    // the GroupOnly dialog type set in LayoutControl.
                    selectionControl.ObjectsEnabled = false;
                    selectionControl.EnableObjectsButton = false;
                    selectionControl.EnableGroupButton = true;
                    selectionControl.GroupsEnabled = true;
                    selectionControl.EnableGroupToolbar = true;
                    // Attached each time the editor is shown, so an accepted choice is copied into
                    // the current cell on accept.
                    selectionControl.AcceptHandler += new EventHandler(this.editControl_AcceptHandler);
                }
            }
        }

        /// <summary>
        /// Event handler to group change.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">The event argument</param>
        private void editControl_AcceptHandler(object sender, EventArgs e)
        {
            // Accept can come from the selection control itself or from its inner TextBox; in the
            // second case the control is found as the TextBox's parent.
            SelectionControl selectionControl = null;
            if (sender is SelectionControl)
            {
                selectionControl = sender as SelectionControl;
            }
            else
            {
                System.Windows.Forms.TextBox txtBox = sender as System.Windows.Forms.TextBox;
                if (txtBox != null)
                {
                    selectionControl = txtBox.Parent as SelectionControl;
                }
            }

            if (selectionControl != null)
            {
                // Value is cast with as, so a value that is not an ObjectKey is stored as null.
                ObjectKey value = selectionControl.Value as ObjectKey;
                LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView gridView = selectionControl.EditingControlDataGridView as LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView;
                if (gridView != null)
                {
                    // Stores the key on the cell currently being edited in the grid that owns the
                    // editor.
                    gridView.CurrentCell.Tag = value;
                }
            }
        }

        /// <summary>
        /// Initialize the controls.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private void InitializeControls()
        {
            // To check whether the User Type is already created or not
            if (this.otisccureElevatorDirectCall.State == ObjectState.New)
            {
                // A new direct-call object is rejected when the server already holds one whose
                // ElevatorObjectID equals this object's parent ID, so a second one cannot be
                // opened here for the same elevator system.
                int elevatorSystemObjectID = this.otisccureElevatorDirectCall.ParentObjectID;

                // The result is tested with is, so a null or non-DataServiceObject result means no
                // existing record and editing goes on.
                if (ClientServerConnection.Instance.FindObject(typeof(OTISCCUREElevatorDirectCall), "ElevatorObjectID = ?", new object[] { elevatorSystemObjectID }) is DataServiceObject)
                {
                    MessageBox.Show(Properties.Resources.UserTypeValidate, Properties.Resources.OTIS_UserType, MessageBoxButtons.OK);
                    // Clears the child controls before closing the top-level form; the return
                    // below skips the resource texts.
                    this.Controls.Clear();
                    Form parentForm = this.TopLevelControl as Form;
                    if (parentForm != null)
                    {
                        parentForm.Close();
                    }

                    return;
                }
            }

            // Assigning resource file strings
            this.lblElevatorName.Text = Properties.Resources.ElevatorSystem;
            // Header texts from resources replace the OperationModes placeholder that
            // InitializeComponent gives every column.
            this.tabPageGeneral.Text = Properties.Resources.UserType;
            this.ColumnPersonelGroup.HeaderText = Properties.Resources.PersonnelGroup;
            this.ColumnStandard.HeaderText = Properties.Resources.Standard;
            this.ColumnTD04.HeaderText = Properties.Resources.TD04;
            this.ColumnTD08.HeaderText = Properties.Resources.TD08;
            this.ColumnTD10.HeaderText = Properties.Resources.TD10;
            this.ColumnTD20.HeaderText = Properties.Resources.TD20;
            this.ColumnTD40.HeaderText = Properties.Resources.TD40;
            this.ColumnTD80.HeaderText = Properties.Resources.TD80;

            // For UI Modification
            Form form = this.ParentForm;
            // ParentForm is null when the control is not on a form. Otherwise the host form must
            // contain a control keyed enabledCheckBox, since ControlCollection's string indexer
            // returns null for a missing key.
            if (form != null)
            {
                form.Controls["enabledCheckBox"].Visible = false;
            }
        }

        /// <summary>
        ///  Gets a Help  KeyWord
        /// </summary>
        public string HelpKeyWord
        {
            get
            {
                // Topic name returned as a constant; HelpNameSpace names the help file it belongs
                // to.
                return "OTIS_User_Types_DB.htm";
            }
        }

        /// <summary>
        /// Gets a Help Name Space
        /// </summary>
        public string HelpNameSpace
        {
            get
            {
                return @"help\OTIS.chm";
            }
        }

        /// <summary>
        /// Gets the Component Error Provider
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get
            {
                // The error provider whose ContainerControl is this control, as set in
                // InitializeComponent.
                return this.OTISUserTypeCerrorProvider;
            }
        }

        /// <summary>
        /// Gets the Component Help Provider
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get
            {
                return this.OTISUserTypeChelpProvider;
            }
        }

        /// <summary>
        /// Gets the Component ToolTip
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get
            {
                return this.OTISUserTypetoolTip;
            }
        }

        /// <summary>
        /// Gets or sets the Data Object
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                // Returns the typed field, so it is null if the setter was given anything other
                // than an OTISCCUREElevatorDirectCall.
                return this.otisccureElevatorDirectCall;
            }

            set
            {
                // The value must be an OTISCCUREElevatorDirectCall: as yields null for other
                // types, and IntializeGrid below reads Container through the getter.
                this.otisccureElevatorDirectCall = value as OTISCCUREElevatorDirectCall;
                this.OTISUserTypebindingSource.DataSource = value;
                // Refills the grid on every assignment, discarding unsaved row edits; the door-map
                // objects themselves stay in the container.
                this.IntializeGrid();
            }
        }

        /// <summary>
        /// Gets the Component BindingSource
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get
            {
                return this.OTISUserTypebindingSource;
            }
        }

        /// <summary>
        /// Gets the Behavior.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new settings object is built on each read. It shows the default controls and
                // toolbar, hides Save and New, Create Copy, partition choice and resizing, and
                // disables the enabled checkbox.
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

        /// <summary>
        /// Set Elevator System Name from elevator system ID.
        /// </summary>
        private void SetElevatorSystemName()
        {
            // Any failure, from the data service or otherwise, is swallowed, leaving the name box
            // empty and the identifiers below not copied.
            try
            {
                // ParentObjectID is used as the ObjectID of the owning OTISCCUREES record.
                int objectID = this.otisccureElevatorDirectCall.ParentObjectID;
                OTISCCUREES otisccureES = ClientServerConnection.Instance.FindObject(typeof(OTISCCUREES), "ObjectID = ?", new object[] { objectID }) as OTISCCUREES;
                if (otisccureES != null)
                {
                    // Copies the parent's name to the box and its GUID, partition and object ID
                    // onto the edited object; ElevatorObjectID is the field InitializeControls
                    // matches when checking for an existing record.
                    this.txtElevatorSystemID.Text = otisccureES.Name;
                    this.otisccureElevatorDirectCall.ElevatorGUID = otisccureES.GUID;
                    this.otisccureElevatorDirectCall.PartitionID = otisccureES.PartitionID;
                    this.otisccureElevatorDirectCall.ElevatorObjectID = otisccureES.ObjectID;
                }
            }
            catch (DataServiceException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Save Elevator Direct Door Map (User Type)
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">The event argument</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Validation runs first and may set Cancel; when it does, nothing is written to the
            // door maps.
            this.ValidateCleanBlankRows(sender, args);
            if (args.CancelArgs.Cancel)
            {
                return;
            }

            // Rows are walked from last to first so that removing a row inside the loop does not
            // shift rows still to be visited.
            int numrows = this.dataGridViewUserTypeMap.Rows.Count;

            if (numrows > 0)
            {
                do
                {
                    DataGridViewRow dgr = this.dataGridViewUserTypeMap.Rows[numrows - 1];

                    // Direct cast: a row's Tag is the door-map object placed there by
                    // IntializeGrid or the Add button.
                    BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap otisESElevatorDirectDoorMapSave = (BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap)dgr.Tag;

                    DataGridViewSelectionCell groupColumn = dgr.Cells[0] as DataGridViewSelectionCell;
                    if (groupColumn != null)
                    {
                        // A group cell whose Value is not a ListViewItem yields null here, and the
                        // row and its object are then dropped below.
                        ListViewItem groupItem = groupColumn.Value as ListViewItem;

                        // Each TD checkbox becomes 1 when its value prints as True; IntializeGrid
                        // stores the strings "True" and "False" and user edits store booleans, and
                        // both print that way. A null value counts as 0.
                        int td04 = dgr.Cells[2].Value != null && dgr.Cells[2].Value.ToString().Equals("True") ? 1 : 0;
                        int td08 = dgr.Cells[3].Value != null && dgr.Cells[3].Value.ToString().Equals("True") ? 1 : 0;
                        int td10 = dgr.Cells[4].Value != null && dgr.Cells[4].Value.ToString().Equals("True") ? 1 : 0;
                        int td20 = dgr.Cells[5].Value != null && dgr.Cells[5].Value.ToString().Equals("True") ? 1 : 0;
                        int td40 = dgr.Cells[6].Value != null && dgr.Cells[6].Value.ToString().Equals("True") ? 1 : 0;
                        int td80 = dgr.Cells[7].Value != null && dgr.Cells[7].Value.ToString().Equals("True") ? 1 : 0;
                        // The string is bit 0 first: a fixed 1, a fixed 0, then TD04 to TD80 as
                        // bits 2 to 7. With only TD04 and TD20 checked it is "10100100".
                        string isAdminString = "10" + td04.ToString() + td08.ToString() + td10.ToString() + td20.ToString() + td40.ToString() + td80.ToString();

                        // Reversing puts bit 7 first so Convert.ToByte can parse it in base 2:
                        // "10100100" becomes "00100101", which is 37 = 1 + 4 + 32. With all six
                        // checked the value is 253, so it fits a byte.
                        byte userType = Convert.ToByte(this.Reverse(isAdminString), 2);

                        if (groupItem != null)
                        {
                            // The group ID is the first element of the selected item's ObjectKey
                            // values; it goes into DoorID and the packed flags into TerminalID.
                            int groupId = (int)((object[])(groupItem.Tag as ObjectKey).Values)[0];

                            otisESElevatorDirectDoorMapSave.DoorID = groupId;
                            otisESElevatorDirectDoorMapSave.TerminalID = userType;
                        }
                        else
                        {
                            // A row with no chosen group is removed from the grid, and its
                            // door-map object from the container, so it is not saved.
                            this.dataGridViewUserTypeMap.Rows.Remove(dgr);
                            this.DataObject.Container.Remove(otisESElevatorDirectDoorMapSave);
                        }
                    }

                    numrows--;
                }
                while (numrows != 0);
            }
        }

        /// <summary>
        /// Reverse the binary string
        /// </summary>
        /// <param name="binaryString">The input binary string</param>
        /// <returns>returns the reversed string</returns>
        private string Reverse(string binaryString)
        {
            // Used both to encode and to decode, since reversing twice gives back the original;
            // this keeps bit 0 at string index 0.
            char[] binaryCharArray = binaryString.ToCharArray();
            Array.Reverse(binaryCharArray);
            return new string(binaryCharArray);
        }

        /// <summary>
        /// Event handler for completing the save operation
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">event argument</param>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// Event handler for canceling the save operation
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">event argument</param>
        public void Canceled(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Validate Clean Blank Rows
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">The event argument</param>
        private void ValidateCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            // With no rows there is nothing to check and the save goes ahead.
            if (this.dataGridViewUserTypeMap.Rows.Count == 0)
            {
                return;
            }

            // Compares every ordered pair of distinct rows, so each pair is visited twice and the
            // work grows with the square of the row count. With a single row the pair checks never
            // run and only the blank-row pass below applies.
            for (int i = 0; i < this.dataGridViewUserTypeMap.Rows.Count; i++)
            {
                DataGridViewRow dgrRow1 = this.dataGridViewUserTypeMap.Rows[i];
                for (int j = 0; j < this.dataGridViewUserTypeMap.Rows.Count; j++)
                {
                    DataGridViewRow dgrRow2 = this.dataGridViewUserTypeMap.Rows[j];

                    // To restrict user type
                    if (dgrRow1.Equals(dgrRow2) == false)
                    {
                        DataGridViewSelectionCell groupColumn1 = dgrRow1.Cells[0] as DataGridViewSelectionCell;
                        if (groupColumn1 != null)
                        {
                            ListViewItem groupItem1 = groupColumn1.Value as ListViewItem;

                            DataGridViewSelectionCell groupColumn2 = dgrRow2.Cells[0] as DataGridViewSelectionCell;
                            if (groupColumn2 != null)
                            {
                                ListViewItem groupItem2 = groupColumn2.Value as ListViewItem;

                                // Rows without a selected group get the unfinished-items error and
                                // cancel the save, but checking goes on so more rows can be
                                // flagged.
                                if (groupItem1 == null)
                                {
                                    dgrRow1.ErrorText = Properties.Resources.OTIS_UnfinishedUserTypeItems;
                                    args.CancelArgs.Cancel = true;
                                }

                                if (groupItem2 == null)
                                {
                                    dgrRow2.ErrorText = Properties.Resources.OTIS_UnfinishedUserTypeItems;
                                    args.CancelArgs.Cancel = true;
                                }

                                if (groupItem1 != null)
                                {
                                    ObjectKey personalGroupObjKeyOne = groupItem1.Tag as ObjectKey;
                                    if (personalGroupObjKeyOne != null)
                                    {
                                        // The cast needs the key's Values to be an object array
                                        // whose first element is an int group ID.
                                        int personalGroupValOne = (int)((object[])personalGroupObjKeyOne.Values)[PersonalGroup];

                                        if (groupItem2 != null)
                                        {
                                            ObjectKey personalGroupObjKeyTwo = groupItem2.Tag as ObjectKey;
                                            if (personalGroupObjKeyTwo != null)
                                            {
                                                int personalGroupValTwo = (int)((object[])personalGroupObjKeyTwo.Values)[PersonalGroup];

                                                // Two rows with the same group ID flag the
                                                // inner-index row and return at once. For example,
                                                // rows 0 and 1 both holding group 12 flag row 1. The
                                                // blank-row pass is then skipped, and only the first
                                                // duplicate pair found is marked.
                                                if (personalGroupValOne == personalGroupValTwo)
                                                {
                                                    dgrRow2.ErrorText = Properties.Resources.OTIS_ColumnPersonnelGroupNotUnique;
                                                    args.CancelArgs.Cancel = true;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // To clean the blank row
            DataGridViewRowCollection aRows = this.dataGridViewUserTypeMap.Rows;
            // Walks backward over all rows; a group cell whose value is null or an empty string
            // gets the unfinished-items error and cancels the save. This pass only marks rows and
            // removes nothing.
            int numRows = aRows.Count;
            if (numRows > 0)
            {
                do
                {
                    DataGridViewRow dgr = aRows[numRows - 1];
                    if (dgr.Cells[0].Value == null || dgr.Cells[0].Value.Equals(string.Empty))
                    {
                        dgr.ErrorText = Properties.Resources.OTIS_UnfinishedUserTypeItems;
                        args.CancelArgs.Cancel = true;
                    }

                    numRows--;
                }
                while (numRows != 0);
            }
        }

        /// <summary>
        /// To initialize the grid with data.
        /// </summary>
        private void IntializeGrid()
        {
            // Clears existing rows so repeated DataObject assignments do not duplicate them;
            // container objects of other types are skipped.
            this.dataGridViewUserTypeMap.Rows.Clear();
            foreach (IDataServiceObject dataObj in this.DataObject.Container)
            {
                if (dataObj is BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap)
                {
                    BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap gridValue = dataObj as BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap;
                    int index = this.dataGridViewUserTypeMap.Rows.Add();
                    // The row keeps a reference to its door-map object, which Saving and the
                    // Remove button read back from Tag.
                    this.dataGridViewUserTypeMap.Rows[index].Tag = gridValue;

                    DataGridViewSelectionCell groupObj = this.dataGridViewUserTypeMap.Rows[index].Cells[0] as DataGridViewSelectionCell;
                    if (groupObj != null)
                    {
                        // The stored DoorID is shown as a Group key.
                        groupObj.Value = new ObjectKey(typeof(LanneDex.CrossFire.Common.Objects.Group), gridValue.DoorID);
                    }

                    // TerminalID is written in base 2 without leading zeros and reversed so string
                    // index i is bit i; 37 gives "100101", reversed "101001".
                    String reversedBinary = this.Reverse(Convert.ToString(gridValue.TerminalID, 2));

                    // Starts at index 2 because bits 0 and 1 are the fixed parts of the encoding.
                    // With 37, cells 2 and 5 (TD04, TD20) become True, 3 and 4 become False, and
                    // cells past the string's length, here 6 and 7, are left unset.
                    for (int i = 2; i < reversedBinary.Length; i++)
                    {
                        this.dataGridViewUserTypeMap.Rows[index].Cells[i].Value = (int.Parse(reversedBinary[i].ToString(System.Globalization.CultureInfo.InvariantCulture)) == 1) ? "True" : "False";
                    }

                    // The read-only Standard cell is set to 1 for every row.
                    this.dataGridViewUserTypeMap.Rows[index].Cells[1].Value = 1;
                }
            }
        }

        /// <summary>
        /// Add Door Call Map.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event argument</param>
        private void toolStripButtonAddDoor_Click(object sender, EventArgs e)
        {
            // Creates a new door-map object through the server connection and adds it to the
            // edited object's container, so it is saved with it.
            BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap objOTISESElevatorDirectDoorMap = ClientServerConnection.Instance.CreateObject(typeof(BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap)) as BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap;
            this.DataObject.Container.Add(objOTISESElevatorDirectDoorMap);

            // The row gets the object in Tag and a checked Standard cell; its group stays empty,
            // which blocks saving until one is chosen.
            int index = this.dataGridViewUserTypeMap.Rows.Add();
            this.dataGridViewUserTypeMap.Rows[index].Tag = objOTISESElevatorDirectDoorMap;
            this.dataGridViewUserTypeMap.Rows[index].Cells[1].Value = 1;

            // Enables Remove now that there is at least one row.
            this.toolStripButtonRemoveDoor.Enabled = this.dataGridViewUserTypeMap.Rows.Count > 0;
        }

        /// <summary>
        /// Remove Door Call Map.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event argument</param>
        private void toolStripButtonRemoveDoor_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected.
            if (this.dataGridViewUserTypeMap.SelectedRows.Count == 0)
            {
                return;
            }

            foreach (DataGridViewRow dgr in this.dataGridViewUserTypeMap.SelectedRows)
            {
                BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap elevatorDirectDoorMap = dgr.Tag as BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESElevatorDirectDoorMap;
                // An object already stored on the server is only marked for deletion, to be
                // removed on save. A new object, or a row without one, is taken out of the
                // container directly.
                if (elevatorDirectDoorMap != null && dgr.Tag != null && elevatorDirectDoorMap.State != ObjectState.New)
                {
                    elevatorDirectDoorMap.MarkForDeletion = true;
                }
                else
                {
                    this.DataObject.Container.Remove(elevatorDirectDoorMap);
                }

                // The grid row is removed in both cases.
                this.dataGridViewUserTypeMap.Rows.Remove(dgr);
            }

            // Remove is disabled again once the last row is gone.
            this.toolStripButtonRemoveDoor.Enabled = this.dataGridViewUserTypeMap.Rows.Count > 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the binding source, error provider and
            // tool tip, before the base control.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControlUserType = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtElevatorSystemID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblElevatorName = new System.Windows.Forms.Label();
            this.groupBoxScheduleLandingMap = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.dataGridViewUserTypeMap = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.toolStripOTISUserType = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddDoor = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveDoor = new System.Windows.Forms.ToolStripButton();
            this.OTISUserTypeChelpProvider = new System.Windows.Forms.HelpProvider();
            this.OTISUserTypebindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.OTISUserTypeCerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.OTISUserTypetoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnPersonelGroup = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn();
            this.ColumnStandard = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnTD04 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnTD08 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnTD10 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnTD20 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnTD40 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnTD80 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabControlUserType.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxScheduleLandingMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dataGridViewUserTypeMap).BeginInit();
            this.toolStripOTISUserType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.OTISUserTypebindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.OTISUserTypeCerrorProvider).BeginInit();
            this.SuspendLayout();

            // tabControlUserType
            this.tabControlUserType.Controls.Add(this.tabPageGeneral);
            this.tabControlUserType.Location = new System.Drawing.Point(29, 8);
            this.tabControlUserType.Name = "tabControlUserType";
            this.tabControlUserType.SelectedIndex = 0;
            this.tabControlUserType.Size = new System.Drawing.Size(548, 408);
            this.tabControlUserType.TabIndex = 1;

            // tabPageGeneral
            this.tabPageGeneral.Controls.Add(this.tableLayoutPanel1);
            this.tabPageGeneral.Controls.Add(this.groupBoxScheduleLandingMap);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(540, 382);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.UseVisualStyleBackColor = true;

            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.8961F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 56.1039F));
            this.tableLayoutPanel1.Controls.Add(this.txtElevatorSystemID, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblElevatorName, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(50, 11);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.OTISUserTypeChelpProvider.SetShowHelp(this.tableLayoutPanel1, true);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(385, 42);
            this.tableLayoutPanel1.TabIndex = 41;

            // txtElevatorSystemID
            this.txtElevatorSystemID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtElevatorSystemID.Enabled = false;
            this.txtElevatorSystemID.Location = new System.Drawing.Point(171, 12);
            this.txtElevatorSystemID.Name = "txtElevatorSystemID";
            this.OTISUserTypeChelpProvider.SetShowHelp(this.txtElevatorSystemID, true);
            this.txtElevatorSystemID.Size = new System.Drawing.Size(181, 20);
            this.txtElevatorSystemID.TabIndex = 40;

            // lblElevatorName
            this.lblElevatorName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblElevatorName.AutoSize = true;
            this.lblElevatorName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblElevatorName.Location = new System.Drawing.Point(165, 16);
            this.lblElevatorName.Name = "lblElevatorName";
            this.OTISUserTypeChelpProvider.SetShowHelp(this.lblElevatorName, true);
            this.lblElevatorName.Size = new System.Drawing.Size(0, 13);
            this.lblElevatorName.TabIndex = 34;

            // groupBoxScheduleLandingMap
            this.groupBoxScheduleLandingMap.Controls.Add(this.dataGridViewUserTypeMap);
            this.groupBoxScheduleLandingMap.Controls.Add(this.toolStripOTISUserType);
            this.groupBoxScheduleLandingMap.ExtValue = 0L;
            this.groupBoxScheduleLandingMap.Location = new System.Drawing.Point(6, 59);
            this.groupBoxScheduleLandingMap.Name = "groupBoxScheduleLandingMap";
            this.groupBoxScheduleLandingMap.Size = new System.Drawing.Size(528, 301);
            this.groupBoxScheduleLandingMap.TabIndex = 40;
            this.groupBoxScheduleLandingMap.TabStop = false;

            // dataGridViewUserTypeMap
            this.dataGridViewUserTypeMap.AllowUserToAddRows = false;
            this.dataGridViewUserTypeMap.AllowUserToDeleteRows = false;
            this.dataGridViewUserTypeMap.AllowUserToResizeRows = false;
            this.dataGridViewUserTypeMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewUserTypeMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
            {
                this.ColumnPersonelGroup,
                this.ColumnStandard,
                this.ColumnTD04,
                this.ColumnTD08,
                this.ColumnTD10,
                this.ColumnTD20,
                this.ColumnTD40,
                this.ColumnTD80
            });
            this.dataGridViewUserTypeMap.ControlChanged = true;
            this.dataGridViewUserTypeMap.InvalidValueText = null;
            this.dataGridViewUserTypeMap.Location = new System.Drawing.Point(3, 53);
            this.dataGridViewUserTypeMap.Name = "dataGridViewUserTypeMap";
            this.dataGridViewUserTypeMap.OutOfRangeErrorText = null;
            this.dataGridViewUserTypeMap.Size = new System.Drawing.Size(504, 211);
            this.dataGridViewUserTypeMap.TabIndex = 3;
            this.dataGridViewUserTypeMap.Text = "dataGridView1";

            // toolStripOTISUserType
            this.toolStripOTISUserType.BackColor = System.Drawing.Color.Transparent;
            this.toolStripOTISUserType.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.toolStripButtonAddDoor,
                this.toolStripButtonRemoveDoor
            });
            this.toolStripOTISUserType.Location = new System.Drawing.Point(3, 16);
            this.toolStripOTISUserType.Name = "toolStripOTISUserType";
            this.toolStripOTISUserType.Size = new System.Drawing.Size(522, 25);
            this.toolStripOTISUserType.TabIndex = 1;
            this.toolStripOTISUserType.TabStop = true;
            this.toolStripOTISUserType.Text = "toolStrip1";

            // toolStripButtonAddDoor
            this.toolStripButtonAddDoor.Image = Properties.Resources.Add_ico;
            this.toolStripButtonAddDoor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddDoor.Name = "toolStripButtonAddDoor";
            this.toolStripButtonAddDoor.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddDoor.Text = "Add";
            this.toolStripButtonAddDoor.ToolTipText = "Add a new row";
            this.toolStripButtonAddDoor.Click += new System.EventHandler(this.toolStripButtonAddDoor_Click);

            // toolStripButtonRemoveDoor
            this.toolStripButtonRemoveDoor.Image = Properties.Resources.Add_ico;
            this.toolStripButtonRemoveDoor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemoveDoor.Name = "toolStripButtonRemoveDoor";
            this.toolStripButtonRemoveDoor.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonRemoveDoor.Text = "Remove";
            this.toolStripButtonRemoveDoor.ToolTipText = "Remove the selected row";
            this.toolStripButtonRemoveDoor.Click += new System.EventHandler(this.toolStripButtonRemoveDoor_Click);

            // OTISUserTypeCerrorProvider
            this.OTISUserTypeCerrorProvider.ContainerControl = this;

            // dataGridViewCheckBoxColumn1
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewCheckBoxColumn1.FillWeight = 50F;
            this.dataGridViewCheckBoxColumn1.HeaderText = Properties.Resources.OperationModes;
            this.dataGridViewCheckBoxColumn1.MinimumWidth = 50;
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.ReadOnly = true;
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewCheckBoxColumn1.ThreeState = true;

            // dataGridViewCheckBoxColumn2
            this.dataGridViewCheckBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewCheckBoxColumn2.FillWeight = 50F;
            this.dataGridViewCheckBoxColumn2.HeaderText = Properties.Resources.OperationModes;
            this.dataGridViewCheckBoxColumn2.MinimumWidth = 50;
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            this.dataGridViewCheckBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

            // dataGridViewCheckBoxColumn3
            this.dataGridViewCheckBoxColumn3.HeaderText = Properties.Resources.OperationModes;
            this.dataGridViewCheckBoxColumn3.MinimumWidth = 50;
            this.dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            this.dataGridViewCheckBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn3.Width = 50;

            // dataGridViewCheckBoxColumn4
            this.dataGridViewCheckBoxColumn4.HeaderText = Properties.Resources.OperationModes;
            this.dataGridViewCheckBoxColumn4.MinimumWidth = 50;
            this.dataGridViewCheckBoxColumn4.Name = "dataGridViewCheckBoxColumn4";
            this.dataGridViewCheckBoxColumn4.Width = 50;

            // dataGridViewCheckBoxColumn5
            this.dataGridViewCheckBoxColumn5.HeaderText = Properties.Resources.OperationModes;
            this.dataGridViewCheckBoxColumn5.MinimumWidth = 50;
            this.dataGridViewCheckBoxColumn5.Name = "dataGridViewCheckBoxColumn5";
            this.dataGridViewCheckBoxColumn5.Width = 50;

            // dataGridViewCheckBoxColumn6
            this.dataGridViewCheckBoxColumn6.HeaderText = Properties.Resources.OperationModes;
            this.dataGridViewCheckBoxColumn6.MinimumWidth = 50;
            this.dataGridViewCheckBoxColumn6.Name = "dataGridViewCheckBoxColumn6";
            this.dataGridViewCheckBoxColumn6.Width = 50;

            // dataGridViewCheckBoxColumn7
            this.dataGridViewCheckBoxColumn7.HeaderText = Properties.Resources.OperationModes;
            this.dataGridViewCheckBoxColumn7.MinimumWidth = 50;
            this.dataGridViewCheckBoxColumn7.Name = "dataGridViewCheckBoxColumn7";
            this.dataGridViewCheckBoxColumn7.Width = 50;

            // ColumnPersonelGroup
            this.ColumnPersonelGroup.DialogType = SelectionControlType.Default;
            this.ColumnPersonelGroup.EnableGroupButton = true;
            this.ColumnPersonelGroup.EnableNewButton = false;
            this.ColumnPersonelGroup.GlobalOnlyOverride = false;
            this.ColumnPersonelGroup.GroupWhereClause = string.Empty;
            this.ColumnPersonelGroup.HeaderText = Properties.Resources.OperationModes;
            this.ColumnPersonelGroup.IsTemplate = false;
            this.ColumnPersonelGroup.LocalOnly = false;
            this.ColumnPersonelGroup.MinimumWidth = 12;
            this.ColumnPersonelGroup.Name = "ColumnPersonelGroup";
            this.ColumnPersonelGroup.NoFilter = false;
            this.ColumnPersonelGroup.ObjectType = null;
            this.ColumnPersonelGroup.SelectionColumns = null;
            this.ColumnPersonelGroup.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnPersonelGroup.WhereArgs = null;
            this.ColumnPersonelGroup.WhereClause = "Template = 0";

            // ColumnStandard
            this.ColumnStandard.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnStandard.FillWeight = 50F;
            this.ColumnStandard.HeaderText = Properties.Resources.OperationModes;
            this.ColumnStandard.MinimumWidth = 50;
            this.ColumnStandard.Name = "ColumnStandard";
            this.ColumnStandard.ReadOnly = true;
            this.ColumnStandard.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnStandard.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

            // ColumnTD04
            this.ColumnTD04.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnTD04.FillWeight = 50F;
            this.ColumnTD04.HeaderText = Properties.Resources.OperationModes;
            this.ColumnTD04.MinimumWidth = 50;
            this.ColumnTD04.Name = "ColumnTD04";
            this.ColumnTD04.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnTD04.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

            // ColumnTD08
            this.ColumnTD08.HeaderText = Properties.Resources.OperationModes;
            this.ColumnTD08.MinimumWidth = 50;
            this.ColumnTD08.Name = "ColumnTD08";
            this.ColumnTD08.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnTD08.Width = 50;

            // ColumnTD10
            this.ColumnTD10.HeaderText = Properties.Resources.OperationModes;
            this.ColumnTD10.MinimumWidth = 50;
            this.ColumnTD10.Name = "ColumnTD10";
            this.ColumnTD10.Width = 50;

            // ColumnTD20
            this.ColumnTD20.HeaderText = Properties.Resources.OperationModes;
            this.ColumnTD20.MinimumWidth = 50;
            this.ColumnTD20.Name = "ColumnTD20";
            this.ColumnTD20.Width = 50;

            // ColumnTD40
            this.ColumnTD40.HeaderText = Properties.Resources.OperationModes;
            this.ColumnTD40.MinimumWidth = 50;
            this.ColumnTD40.Name = "ColumnTD40";
            this.ColumnTD40.Width = 50;

            // ColumnTD80
            this.ColumnTD80.HeaderText = Properties.Resources.OperationModes;
            this.ColumnTD80.MinimumWidth = 50;
            this.ColumnTD80.Name = "ColumnTD80";
            this.ColumnTD80.Width = 50;

            // OTISUserTypeEditor
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlUserType);
            this.Name = "OTISUserTypeEditor";
            this.Size = new System.Drawing.Size(588, 434);
            this.Load += new System.EventHandler(this.OTISUserTypeEditor_Load);
            this.tabControlUserType.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBoxScheduleLandingMap.ResumeLayout(false);
            this.groupBoxScheduleLandingMap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.dataGridViewUserTypeMap).EndInit();
            this.toolStripOTISUserType.ResumeLayout(false);
            this.toolStripOTISUserType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.OTISUserTypebindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.OTISUserTypeCerrorProvider).EndInit();
            this.ResumeLayout(false);
        }
    }
}
