/*
 * A WinForms editor panel for one elevator call-type record. It holds a door name, a call-type
 * port chosen from the ports listed for the parent elevator, and a grid that maps personnel groups
 * to a call type. The host sets DataObject first, which binds the record and builds the grid from
 * its Container of map objects. Load then shows the elevator name and fills the port list, and
 * both read that record, so DataObject must be set before the control loads. Add and Remove keep
 * grid rows and Container entries in step through each row's Tag, and Saving validates the grid
 * before writing each row's group and call type back into its map object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DataGridViewComboBoxCell = System.Windows.Forms.DataGridViewComboBoxCell;
using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    /// <summary>
    /// Acts as both the layout provider and the event sink for the host editor form, which reads
    /// the binding source, providers and behavior flags from it and calls Canceled, Saving and
    /// Saved around a save.
    /// </summary>
    public class JalvaroCallTypeEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Shared by every instance; only the catch in Saving writes to it.
        /// </summary>
        internal static ErrorLogger ErrorHandler = new ErrorLogger(true);

        /// <summary>
        /// The typed view of DataObject; it is null when the assigned value is not a
        /// JalvaroCCURECallTypeObject, and most methods below dereference it without a check.
        /// </summary>
        private JalvaroCCURECallTypeObject jalvaroCCURECallTypeObject;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelElevatorSystem;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtElevatorSystem;
        private System.Windows.Forms.Label lblElevatorSystem;
        private System.Windows.Forms.TabControl tabControlCallType;
        private System.Windows.Forms.TabPage tabPageCallType;
        private System.Windows.Forms.ErrorProvider JalvaroCallTypeerrorProvider;
        private System.Windows.Forms.HelpProvider JalvaroCallTypehelpProvider;
        private System.Windows.Forms.BindingSource JalvaroCallTypebindingSource;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBoxScheduleLandingMap;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewCallTypeMap;
        private System.Windows.Forms.ToolStrip toolStripCallTypeMap;
        private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.ToolTip JalvaroCallTypetoolTip;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDoor;
        private System.Windows.Forms.Label lblDoorName;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlDoorName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox ddCallTypePort;
        private System.Windows.Forms.Label lblCallType;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn selectionControlPersonal;
        private System.Windows.Forms.DataGridViewComboBoxColumn CallTypeDropDown;

        public JalvaroCallTypeEditor()
        {
            InitializeComponent();
            // Runs after InitializeComponent so its column settings replace the designer values
            // for the personnel column, such as SingleSelect and the Template filter.
            LayoutControl();
        }

        private void LayoutControl()
        {
            // Restricts the first grid column to single group selection, limited to groups whose
            // GroupType equals the full type name of Personnel.
            selectionControlPersonal.ObjectType = typeof(Group);
            selectionControlPersonal.EnableGroupButton = true;
            selectionControlPersonal.DialogType = SelectionControlType.GroupSingleSelect;
            selectionControlPersonal.WhereClause = "GroupType = '" + typeof(Personnel).FullName + "'";
            dataGridViewCallTypeMap.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // The order of these three items sets the drop-down order. Saving and IntializeGrid
            // match on the same resource strings, so a changed text here must stay identical
            // there.
            CallTypeDropDown.Items.Add(Resources.CallbyProfile);
            CallTypeDropDown.Items.Add(Resources.CallbyID);
            CallTypeDropDown.Items.Add(Resources.DirectCall);
        }
        #region IClientComponentControlBuilder

        /// <summary>
        /// Builds a new behavior object on every get, so callers that change it do not affect later
        /// reads.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                return new ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowToolBar = true,
                    ShowSaveAndNew = false,
                    PartitionEnabled = true,
                    Sizable = false,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = true,
                    
                };
            }
        }

        public BindingSource ComponentBindingSource
        {
            get
            {
                return JalvaroCallTypebindingSource;
            }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get
            {
                return JalvaroCallTypeerrorProvider;
            }
        }

        public HelpProvider ComponentHelpProvider
        {
            get
            {
                return JalvaroCallTypehelpProvider;
            }
        }

        public ToolTip ComponentToolTip
        {
            get
            {
                return JalvaroCallTypetoolTip;
            }
        }


        /// <summary>
        /// The setter binds the raw value to the binding source, which drives the DoorName binding,
        /// and then rebuilds the grid from the value's Container.
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return jalvaroCCURECallTypeObject;
            }
            set
            {
                jalvaroCCURECallTypeObject = value as JalvaroCCURECallTypeObject;
                JalvaroCallTypebindingSource.DataSource = value;
                // Reads DataObject.Container, so a null value makes this throw.
                IntializeGrid();
            }
        }

        public string HelpKeyWord
        {
            get { return @"Terminal ID_DB.htm"; }
        }

        public string HelpNameSpace
        {
            get { return @"help\Jalvaro.chm"; }
        }

        #endregion

        #region IClientComponentControlEvents

        public void Canceled(object sender, EventArgs args)
        {
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        /// <summary>
        /// Runs before the host saves. The sequence is: blank and duplicate checks, the door name
        /// check, writing each row back into its Tag object, then storing the port. Setting
        /// args.CancelArgs.Cancel is the only way this method stops the save.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                if (args != null)
                {
                    // If validation cancels, this returns before any map object or the port is
                    // changed.
                    ValidateCleanBlankRows(sender, args);

                    if (args.CancelArgs.Cancel)
                    {
                        return;
                    }

                    int rowcount = dataGridViewCallTypeMap.Rows.Count;

                    // A blank door name cancels the save but does not return, so the row
                    // write-back and port assignment below still run. ErrorProvider.Clear removes
                    // every error this provider shows, including the grid-level one.
                    if (selectionControlDoorName.Text == "")
                    {
                        JalvaroCallTypeerrorProvider.SetError(selectionControlDoorName, Resources.DoorNameBlankerrorMsg);
                        args.CancelArgs.Cancel = true;
                    }
                    else
                    {
                        JalvaroCallTypeerrorProvider.Clear();
                    }

                    if (rowcount > 0)
                    {
                        // Walks rows from last to first, so removing the current row never shifts
                        // a row not yet visited; with three rows it visits indexes 2, 1, 0. The
                        // outer check keeps the do-while from running on an empty grid.
                        do
                        {
                            var dataGridViewRow = dataGridViewCallTypeMap.Rows[rowcount - 1];
                            var jalvaroCallTypeMap = (JalvaroCallTypeMapObject)dataGridViewRow.Tag;
                            var cellcallType = dataGridViewRow.Cells[0] as DataGridViewSelectionCell;
                            if (cellcallType != null)
                            {
                                var name = cellcallType.Value as ListViewItem;
                                var callType = dataGridViewRow.Cells[1] as DataGridViewComboBoxCell;
                                if (callType != null)
                                {
                                    // The validation above cancels when any cell value is null, so
                                    // this value is non-null once the method reaches this point.
                                    var callTypeName = callType.Value.ToString();
                                    if (name != null)
                                    {
                                       ObjectKey objectId = name.Tag as ObjectKey;
                                        if (objectId != null)
                                        {
                                            // The first key value is taken as the personnel
                                            // group's integer ID and stored on the row's map
                                            // object.
                                            var key = (int)objectId.Values[0];
                                            jalvaroCallTypeMap.PersonalGroupID = key;
                                        }

                                        // Text that matches none of the three resource strings
                                        // leaves CallTypeID unchanged.
                                        if (callTypeName == Resources.CallbyID)
                                        {
                                            jalvaroCallTypeMap.CallTypeID = CallType.CallbyID;
                                        }
                                        else if (callTypeName == Resources.CallbyProfile)
                                        {
                                            jalvaroCallTypeMap.CallTypeID = CallType.CallbyProfile;
                                        }
                                        else if (callTypeName == Resources.DirectCall)
                                        {
                                            jalvaroCallTypeMap.CallTypeID = CallType.DirectCall;
                                        }
                                    }
                                    else
                                    {
                                        // A row whose group cell does not hold a ListViewItem is
                                        // dropped from both the grid and the record's Container
                                        // before the save.
                                        dataGridViewCallTypeMap.Rows.Remove(dataGridViewRow);
                                        DataObject.Container.Remove(jalvaroCallTypeMap);
                                    }
                                }
                            }
                            rowcount--;
                        }
                        while (rowcount != 0);
                    }

                    // Parses the selected port's text back to an int. A null selection or
                    // non-numeric text throws here, and the catch below logs the exception and
                    // rethrows it.
                    jalvaroCCURECallTypeObject.CallTypePort = Convert.ToInt32(ddCallTypePort.SelectedItem.ToString());
                }
            }
            catch (Exception e)
            {
                // Uses Resources.Saving as the format string, with the exception message as its
                // argument, and formats it with the invariant culture.
                var cultureInfo = CultureInfo.InvariantCulture;
                var message = string.Format(cultureInfo, Resources.Saving, e.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                // A bare throw keeps the original stack trace, so the host still sees the failure
                // after it is logged.
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch: one row for each non-null object in the Container, with
        /// that object in the row's Tag. A non-map object still gets a row, but with a null Tag and
        /// empty cells.
        /// </summary>
        private void IntializeGrid()
        {
            dataGridViewCallTypeMap.Rows.Clear();
            foreach (IDataServiceObject dataObject in DataObject.Container)
            {
                if (dataObject != null)
                {
                    var callTypeMap = dataObject as JalvaroCallTypeMapObject;
                    // Rows.Add returns the new row's index, which is used to reach its cells.
                    var key = dataGridViewCallTypeMap.Rows.Add();
                    dataGridViewCallTypeMap.Rows[key].Tag = callTypeMap;
                    var group = dataGridViewCallTypeMap.Rows[key].Cells[0] as DataGridViewSelectionCell;
                    if (group != null)
                    {
                        if (callTypeMap != null)
                        {
                            // The group cell receives an ObjectKey of Group built from the stored
                            // ID. The selection column is left to turn that key into the displayed
                            // item.
                            group.Value = new ObjectKey(typeof(Group), callTypeMap.PersonalGroupID);
                        }
                    }

                    // NotSpecified leaves the call type cell empty, so that row fails validation
                    // until the user picks a type.
                    if ((callTypeMap != null) && ((callTypeMap.CallTypeID != CallType.NotSpecified)))
                    {
                        if (callTypeMap.CallTypeID == CallType.CallbyID)
                        {
                            var callTypeCell = dataGridViewCallTypeMap.Rows[key].Cells[1] as DataGridViewComboBoxCell;
                            if (callTypeCell != null)
                            {
                                callTypeCell.Value = Resources.CallbyID;
                            }
                        }
                        else if (callTypeMap.CallTypeID == CallType.CallbyProfile)
                        {
                            var callTypeCell = dataGridViewCallTypeMap.Rows[key].Cells[1] as DataGridViewComboBoxCell;
                            if (callTypeCell != null)
                            {
                                callTypeCell.Value = Resources.CallbyProfile;
                            }
                        }
                        else if (callTypeMap.CallTypeID == CallType.DirectCall)
                        {
                            var callTypeCell = dataGridViewCallTypeMap.Rows[key].Cells[1] as DataGridViewComboBoxCell;
                            if (callTypeCell != null)
                            {
                                callTypeCell.Value = Resources.DirectCall;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the save for an empty grid, any row with a missing cell value, a blank call
        /// type, or two rows that share a personnel group ID. Row ErrorText values set here are not
        /// cleared at the start, so a later successful validation does not reset them.
        /// </summary>
        void ValidateCleanBlankRows(object sender, SaveObjectEventArgs args)
        {
            if (dataGridViewCallTypeMap.Rows.Count == 0)
            {
                JalvaroCallTypeerrorProvider.SetError(dataGridViewCallTypeMap, Resources.UnfinishedItems);
                args.CancelArgs.Cancel = true;
                return;
            }

            // An empty string removes the grid-level error left by an earlier empty-grid attempt.
            JalvaroCallTypeerrorProvider.SetError(dataGridViewCallTypeMap, "");

            // Compares every ordered pair of rows, so n rows take n×n passes, and the i == j pairs
            // only reach the null-value check.
            for (int i = 0; i < dataGridViewCallTypeMap.Rows.Count; i++)
            {
                DataGridViewRow row = dataGridViewCallTypeMap.Rows[i];
                for (int j = 0; j < dataGridViewCallTypeMap.Rows.Count; j++)
                {
                    DataGridViewRow rowNext = dataGridViewCallTypeMap.Rows[j];

                    var value = dataGridViewCallTypeMap.Rows[j].Cells[0].Value;
                    var type = dataGridViewCallTypeMap.Rows[j].Cells[1].Value;

                    // A null value in either cell of any row cancels the save.
                    if (value == null || type == null )
                    {
                        row.ErrorText = Resources.UnfinishedItems;
                        args.CancelArgs.Cancel = true;
                    }

                    // Only distinct rows are compared for completeness and duplicate groups.
                    if (!(row.Equals(rowNext)))
                    {
                        var personnelCell = row.Cells[0] as DataGridViewSelectionCell;
                        var callTypeCell = row.Cells[1] as DataGridViewComboBoxCell;
                        var personalItem = personnelCell.Value as ListViewItem;

                        var personalCellNext = rowNext.Cells[0] as DataGridViewSelectionCell;

                        if (personalCellNext != null)
                        {
                            var personalgroupItem = personalCellNext.Value as ListViewItem; ;

                            if (personalItem == null)
                            {
                                row.ErrorText = Resources.UnfinishedItems;
                                args.CancelArgs.Cancel = true;
                            }

                            if (personalgroupItem == null)
                            {
                                rowNext.ErrorText = Resources.UnfinishedItems;
                                args.CancelArgs.Cancel = true;
                            }

                            if (personalItem != null)
                            {
                                ObjectKey objectId = personalItem.Tag as ObjectKey;
                                if (objectId != null)
                                {
                                    var key = (int)objectId.Values[0];

                                    if (personalgroupItem != null)
                                    {
                                        ObjectKey nextobjectId = personalgroupItem.Tag as ObjectKey;
                                        if (nextobjectId != null)
                                        {
                                            var nextkey = (int)nextobjectId.Values[0];
                                            // Example: rows 0 and 1 both hold group 7. At i = 0
                                            // and j = 1 the keys match, row 1 gets the not-unique
                                            // error, and the method returns at once, so no later
                                            // pairs are checked.
                                            if (key == nextkey)
                                            {
                                                rowNext.ErrorText = Resources.PersonnelGroupNotUnique;
                                                args.CancelArgs.Cancel = true;
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (callTypeCell != null)
                        {
                            string CellTpye = Convert.ToString(callTypeCell.Value, CultureInfo.CurrentCulture);
                            var nextCell = rowNext.Cells[1] as DataGridViewComboBoxCell;
                            if (nextCell != null)
                            {
                                var nextCellType = Convert.ToString(nextCell.Value, CultureInfo.CurrentCulture);
                                // Convert.ToString turns a null cell value into an empty string,
                                // so an unselected call type counts as blank here.
                                if (string.IsNullOrWhiteSpace(CellTpye))
                                {
                                    row.ErrorText = Resources.UnfinishedItems;
                                    args.CancelArgs.Cancel = true;
                                }
                                if (string.IsNullOrWhiteSpace(nextCellType))
                                {
                                    rowNext.ErrorText = Resources.UnfinishedItems;
                                    args.CancelArgs.Cancel = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The handler is attached on Load rather than in the designer. SetElevatorName must run
        /// before FillCallTypePorts, because the port query uses the ElevatorObjectID that
        /// SetElevatorName stores.
        /// </summary>
        private void JalvaroCallTypeEditor_Load(object sender, EventArgs e)
        {
            dataGridViewCallTypeMap.EditingControlShowing += (dataGridViewCallTypeMap_EditingControlShowing);
            tabPageCallType.Text = Resources.General;
            lblElevatorSystem.Text = Resources.ElevatorSystem;
            CallTypeDropDown.HeaderText = Resources.CallType;
            selectionControlPersonal.HeaderText = Resources.PersonnelGroup;
            lblDoorName.Text = Resources.lblDoorName;
            toolStripButtonAdd.Text = Resources.Add;
            toolStripButtonAdd.ToolTipText = Resources.AddTooltip;
            toolStripButtonRemove.Text = Resources.Remove;
            toolStripButtonRemove.ToolTipText = Resources.RemoveTooltip;
            lblCallType.Text = Resources.lblCallTypePort;
            SetElevatorName();
            FillCallTypePorts();
        }

        /// <summary>
        /// Each time a personnel cell opens for editing, its hosted control is switched to
        /// group-only selection with the same Personnel GroupType filter used for the column.
        /// </summary>
        private void dataGridViewCallTypeMap_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridViewCallTypeMap.CurrentCell.ColumnIndex == 0)
            {
                var control = ((SelectionControl)(e.Control));
                if (control != null)
                {
                    control.ObjectsEnabled = false;
                    control.EnableObjectsButton = false;
                    control.EnableGroupButton = true;
                    control.GroupsEnabled = true;
                    control.EnableGroupToolbar = true;
                    control.WhereClause = "GroupType = '" + typeof(Personnel).FullName + "'";
                }
            }
        }

        /// <summary>
        /// Looks up the parent elevator by the record's ParentObjectID. When found, it shows the
        /// elevator name and copies its GUID and ObjectID onto the record. When not found, the text
        /// box and those fields are left unchanged.
        /// </summary>
        private void SetElevatorName()
        {
            var elebatorObjectId = jalvaroCCURECallTypeObject.ParentObjectID;
            object[] parameters = new object[] { elebatorObjectId };
            var elevator = ClientServerConnection.Instance.FindObject(typeof(JalvaroCCUREElevatorObject), "ObjectID = ?", parameters) as JalvaroCCUREElevatorObject;
            if (elevator != null)
            {
                txtElevatorSystem.Text = elevator.Name;
                jalvaroCCURECallTypeObject.ElevatorGuid = elevator.GUID;
                jalvaroCCURECallTypeObject.ElevatorObjectID = (int)elevator.ObjectID;
            }
        }

        /// <summary>
        /// Adds one item for each port map of the elevator, in the order the query returns them. A
        /// new record with ports defaults to the first one. Otherwise the stored port is set as the
        /// combo text, which in a DropDownList selects the item whose text matches.
        /// </summary>
        private void FillCallTypePorts()
        {
            var parameters = new object[] { jalvaroCCURECallTypeObject.ElevatorObjectID };
            var search = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCallTypePortMapObject), "ElevatorObjectID = ?", parameters) as DataServiceCollection;
            if (search != null && search.Count > 0)
            {
                foreach (DataServiceObject data in search)
                {
                    var callTypePort = data as JalvaroCallTypePortMapObject;
                    // Each item is the port value itself, and Saving reads it back by converting
                    // its text with Convert.ToInt32.
                    ddCallTypePort.Items.Add(callTypePort.CallTypePort);
                }
            }

            if (jalvaroCCURECallTypeObject.State == ObjectState.New && ddCallTypePort.Items.Count > 0)
            {
                ddCallTypePort.SelectedIndex = 0;
            }
            else
            {
                ddCallTypePort.Text = jalvaroCCURECallTypeObject.CallTypePort.ToString();
            }
        }

        /// <summary>
        /// Creates a blank map object on the server connection and adds it to the record's
        /// Container. The new row's Tag points to that object, and its cells stay empty until the
        /// user fills them, so validation blocks a save until then.
        /// </summary>
        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            var item = ClientServerConnection.Instance.CreateObject(typeof(JalvaroCallTypeMapObject)) as JalvaroCallTypeMapObject;
            DataObject.Container.Add(item);
            var key = dataGridViewCallTypeMap.Rows.Add();
            dataGridViewCallTypeMap.Rows[key].Tag = item;

        }

        /// <summary>
        /// Handles each selected row by state. An already-saved map object stays in the Container
        /// but is flagged MarkForDeletion so the save can remove it. A new or untagged one is
        /// simply taken out of the Container, and in every case the grid row is removed.
        /// </summary>
        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            if (dataGridViewCallTypeMap.SelectedRows.Count == 0)
            {
                return;
            }

            foreach (DataGridViewRow drv in dataGridViewCallTypeMap.SelectedRows)
            {
                var jalvaroCallTypeMap = drv.Tag as JalvaroCallTypeMapObject;
                if (jalvaroCallTypeMap != null && (drv.Tag != null && (jalvaroCallTypeMap.State != ObjectState.New)))
                {
                    jalvaroCallTypeMap.MarkForDeletion = true;
                }
                else
                {
                    DataObject.Container.Remove(jalvaroCallTypeMap);
                }
                dataGridViewCallTypeMap.Rows.Remove(drv);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the binding source, error provider and
        /// tooltip created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Resource values set sizes and positions, the door name selector
        /// binds its Text to the DoorName property through the binding source, and the grid
        /// disallows user-added or user-deleted rows, so only the tool strip buttons change its
        /// rows.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(JalvaroCallTypeEditor));
            tableLayoutPanelElevatorSystem = new System.Windows.Forms.TableLayoutPanel();
            lblElevatorSystem = new System.Windows.Forms.Label();
            txtElevatorSystem = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            tabControlCallType = new System.Windows.Forms.TabControl();
            tabPageCallType = new System.Windows.Forms.TabPage();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ddCallTypePort = new System.Windows.Forms.ComboBox();
            lblCallType = new System.Windows.Forms.Label();
            tableLayoutPanelDoor = new System.Windows.Forms.TableLayoutPanel();
            lblDoorName = new System.Windows.Forms.Label();
            selectionControlDoorName = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            JalvaroCallTypebindingSource = new System.Windows.Forms.BindingSource(components);
            groupBoxScheduleLandingMap = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            dataGridViewCallTypeMap = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            toolStripCallTypeMap = new System.Windows.Forms.ToolStrip();
            toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            JalvaroCallTypeerrorProvider = new System.Windows.Forms.ErrorProvider(components);
            JalvaroCallTypehelpProvider = new System.Windows.Forms.HelpProvider();
            JalvaroCallTypetoolTip = new System.Windows.Forms.ToolTip(components);
            selectionControlPersonal = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn();
            CallTypeDropDown = new System.Windows.Forms.DataGridViewComboBoxColumn();
            tableLayoutPanelElevatorSystem.SuspendLayout();
            tabControlCallType.SuspendLayout();
            tabPageCallType.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanelDoor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(JalvaroCallTypebindingSource)).BeginInit();
            groupBoxScheduleLandingMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewCallTypeMap)).BeginInit();
            toolStripCallTypeMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(JalvaroCallTypeerrorProvider)).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanelElevatorSystem
            // 
            resources.ApplyResources(tableLayoutPanelElevatorSystem, "tableLayoutPanelElevatorSystem");
            tableLayoutPanelElevatorSystem.Controls.Add(lblElevatorSystem, 0, 0);
            tableLayoutPanelElevatorSystem.Controls.Add(txtElevatorSystem, 1, 0);
            tableLayoutPanelElevatorSystem.Name = "tableLayoutPanelElevatorSystem";
            // 
            // lblElevatorSystem
            // 
            resources.ApplyResources(lblElevatorSystem, "lblElevatorSystem");
            lblElevatorSystem.Name = "lblElevatorSystem";
            // 
            // txtElevatorSystem
            // 
            resources.ApplyResources(txtElevatorSystem, "txtElevatorSystem");
            txtElevatorSystem.Name = "txtElevatorSystem";
            // 
            // tabControlCallType
            // 
            tabControlCallType.Controls.Add(tabPageCallType);
            resources.ApplyResources(tabControlCallType, "tabControlCallType");
            tabControlCallType.Name = "tabControlCallType";
            tabControlCallType.SelectedIndex = 0;
            JalvaroCallTypehelpProvider.SetShowHelp(tabControlCallType, (bool)resources.GetObject("tabControlCallType.ShowHelp"));
            // 
            // tabPageCallType
            // 
            tabPageCallType.Controls.Add(tableLayoutPanel1);
            tabPageCallType.Controls.Add(tableLayoutPanelDoor);
            tabPageCallType.Controls.Add(groupBoxScheduleLandingMap);
            tabPageCallType.Controls.Add(tableLayoutPanelElevatorSystem);
            resources.ApplyResources(tabPageCallType, "tabPageCallType");
            tabPageCallType.Name = "tabPageCallType";
            tabPageCallType.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(ddCallTypePort, 1, 0);
            tableLayoutPanel1.Controls.Add(lblCallType, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            JalvaroCallTypehelpProvider.SetShowHelp(tableLayoutPanel1, (bool)resources.GetObject("tableLayoutPanel1.ShowHelp"));
            // 
            // ddCallTypePort
            // 
            resources.ApplyResources(ddCallTypePort, "ddCallTypePort");
            ddCallTypePort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddCallTypePort.FormattingEnabled = true;
            ddCallTypePort.Name = "ddCallTypePort";
            // 
            // lblCallType
            // 
            resources.ApplyResources(lblCallType, "lblCallType");
            lblCallType.Name = "lblCallType";
            JalvaroCallTypehelpProvider.SetShowHelp(lblCallType, (bool)resources.GetObject("lblCallType.ShowHelp"));
            // 
            // tableLayoutPanelDoor
            // 
            resources.ApplyResources(tableLayoutPanelDoor, "tableLayoutPanelDoor");
            tableLayoutPanelDoor.Controls.Add(lblDoorName, 0, 0);
            tableLayoutPanelDoor.Controls.Add(selectionControlDoorName, 1, 0);
            tableLayoutPanelDoor.Name = "tableLayoutPanelDoor";
            JalvaroCallTypehelpProvider.SetShowHelp(tableLayoutPanelDoor, (bool)resources.GetObject("tableLayoutPanelDoor.ShowHelp"));
            // 
            // lblDoorName
            // 
            resources.ApplyResources(lblDoorName, "lblDoorName");
            lblDoorName.Name = "lblDoorName";
            JalvaroCallTypehelpProvider.SetShowHelp(lblDoorName, (bool)resources.GetObject("lblDoorName.ShowHelp"));
            // 
            // selectionControlDoorName
            // 
            resources.ApplyResources(selectionControlDoorName, "selectionControlDoorName");
            selectionControlDoorName.ClientComp = null;
            selectionControlDoorName.DataBindings.Add(new System.Windows.Forms.Binding("Text", JalvaroCallTypebindingSource, "DoorName", true));
            selectionControlDoorName.DisableNewOption = false;
            selectionControlDoorName.EnableGroupToolbar = true;
            selectionControlDoorName.GlobalOnlyOverride = false;
            selectionControlDoorName.GroupsEnabled = false;
            selectionControlDoorName.GroupWhereClause = null;
            selectionControlDoorName.Info = null;
            selectionControlDoorName.Name = "selectionControlDoorName";
            selectionControlDoorName.ObjectCountThreshold = 2500;
            selectionControlDoorName.ObjectsEnabled = true;
            selectionControlDoorName.ReadOnly = false;
            selectionControlDoorName.SelectionColumns = null;
            JalvaroCallTypehelpProvider.SetShowHelp(selectionControlDoorName, (bool)resources.GetObject("selectionControlDoorName.ShowHelp"));
            selectionControlDoorName.StaticDisplayList = null;
            selectionControlDoorName.ValidPropertyList = new string[0];
            selectionControlDoorName.WhereClause = "Template=0";
            // 
            // groupBoxScheduleLandingMap
            // 
            groupBoxScheduleLandingMap.Controls.Add(dataGridViewCallTypeMap);
            groupBoxScheduleLandingMap.Controls.Add(toolStripCallTypeMap);
            groupBoxScheduleLandingMap.ExtValue = 0L;
            resources.ApplyResources(groupBoxScheduleLandingMap, "groupBoxScheduleLandingMap");
            groupBoxScheduleLandingMap.Name = "groupBoxScheduleLandingMap";
            JalvaroCallTypehelpProvider.SetShowHelp(groupBoxScheduleLandingMap, (bool)resources.GetObject("groupBoxScheduleLandingMap.ShowHelp"));
            groupBoxScheduleLandingMap.TabStop = false;
            // 
            // dataGridViewCallTypeMap
            // 
            dataGridViewCallTypeMap.AllowUserToAddRows = false;
            dataGridViewCallTypeMap.AllowUserToDeleteRows = false;
            dataGridViewCallTypeMap.AllowUserToResizeRows = false;
            dataGridViewCallTypeMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCallTypeMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { selectionControlPersonal, CallTypeDropDown });
            dataGridViewCallTypeMap.ControlChanged = true;
            resources.ApplyResources(dataGridViewCallTypeMap, "dataGridViewCallTypeMap");
            dataGridViewCallTypeMap.Name = "dataGridViewCallTypeMap";
            JalvaroCallTypehelpProvider.SetShowHelp(dataGridViewCallTypeMap, (bool)resources.GetObject("dataGridViewCallTypeMap.ShowHelp"));
            // 
            // toolStripCallTypeMap
            // 
            toolStripCallTypeMap.BackColor = System.Drawing.Color.Transparent;
            toolStripCallTypeMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonAdd, toolStripButtonRemove });
            resources.ApplyResources(toolStripCallTypeMap, "toolStripCallTypeMap");
            toolStripCallTypeMap.Name = "toolStripCallTypeMap";
            JalvaroCallTypehelpProvider.SetShowHelp(toolStripCallTypeMap, (bool)resources.GetObject("toolStripCallTypeMap.ShowHelp"));
            toolStripCallTypeMap.TabStop = true;
            // 
            // toolStripButtonAdd
            // 
            toolStripButtonAdd.Image = Resources.Add_ico;
            resources.ApplyResources(toolStripButtonAdd, "toolStripButtonAdd");
            toolStripButtonAdd.Name = "toolStripButtonAdd";
            toolStripButtonAdd.Click += new System.EventHandler(toolStripButtonAdd_Click);
            // 
            // toolStripButtonRemove
            // 
            toolStripButtonRemove.Image = Resources.Remove_ico;
            resources.ApplyResources(toolStripButtonRemove, "toolStripButtonRemove");
            toolStripButtonRemove.Name = "toolStripButtonRemove";
            toolStripButtonRemove.Click += new System.EventHandler(toolStripButtonRemove_Click);
            // 
            // JalvaroCallTypeerrorProvider
            // 
            JalvaroCallTypeerrorProvider.ContainerControl = this;
            // 
            // selectionControlPersonal
            // 
            selectionControlPersonal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            selectionControlPersonal.DialogType = SelectionControlType.SingleSelect;
            selectionControlPersonal.EnableGroupButton = true;
            selectionControlPersonal.EnableNewButton = false;
            selectionControlPersonal.GlobalOnlyOverride = false;
            selectionControlPersonal.GroupWhereClause = "";
            resources.ApplyResources(selectionControlPersonal, "selectionControlPersonal");
            selectionControlPersonal.IsTemplate = false;
            selectionControlPersonal.LocalOnly = false;
            selectionControlPersonal.Name = "selectionControlPersonal";
            selectionControlPersonal.NoFilter = false;
            selectionControlPersonal.ObjectType = null;
            selectionControlPersonal.SelectionColumns = null;
            selectionControlPersonal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            selectionControlPersonal.ValidProperties = null;
            selectionControlPersonal.WhereArgs = null;
            selectionControlPersonal.WhereClause = "Template = 0";
            // 
            // CallTypeDropDown
            // 
            resources.ApplyResources(CallTypeDropDown, "CallTypeDropDown");
            CallTypeDropDown.Name = "CallTypeDropDown";
            // 
            // JalvaroCallTypeEditor
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tabControlCallType);
            Name = "JalvaroCallTypeEditor";
            JalvaroCallTypehelpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            Load += new System.EventHandler(JalvaroCallTypeEditor_Load);
            tableLayoutPanelElevatorSystem.ResumeLayout(false);
            tableLayoutPanelElevatorSystem.PerformLayout();
            tabControlCallType.ResumeLayout(false);
            tabPageCallType.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanelDoor.ResumeLayout(false);
            tableLayoutPanelDoor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(JalvaroCallTypebindingSource)).EndInit();
            groupBoxScheduleLandingMap.ResumeLayout(false);
            groupBoxScheduleLandingMap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewCallTypeMap)).EndInit();
            toolStripCallTypeMap.ResumeLayout(false);
            toolStripCallTypeMap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(JalvaroCallTypeerrorProvider)).EndInit();
            ResumeLayout(false);
        }
    }
}
