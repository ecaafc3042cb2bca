/*
 * Edits a landing matrix of 255 floors in a grid of four check-box columns and writes it back to
 * the edited object when the client saves. The client sets DataObject first. On Load the control
 * copies the stored bytes into _landingMatrix, read again by GUID when possible, then builds one
 * row per floor whose cells read their state from bits of that floor's byte. Each check-box click
 * flips the cell and sets or clears the matching bit, so _landingMatrix is the one piece of state
 * shared by loading, clicking and saving. Most exceptions are written to ErrorHandler and not
 * passed on to the client.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    public partial class VeldadexGlobalLandingMatrixEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// The object being edited. It is null when DataObject was given a value of any other type;
        /// loading and saving then fail inside their try blocks and are only logged.
        /// </summary>
        VeldadexCcureGlobalLandingMatrix _veldadexCcureGlobalLandingMatrix;
        
        /// <summary>
        /// Holds one byte per floor at index floor number minus one, so floors 1 to 255. Bit 0 is
        /// destination front, bit 1 destination rear, bit 3 source front and bit 4 source rear; no
        /// other bit is changed here, so other bits keep their loaded values. Example: 0x19
        /// (16+8+1) means source rear, source front and destination front are enabled.
        /// </summary>
        private byte[] _landingMatrix = new byte[255];
        
        /// <summary>
        /// Log sink written by the catch blocks in this control.
        /// </summary>
        internal ErrorLogger ErrorHandler = new ErrorLogger(true);

        public VeldadexGlobalLandingMatrixEditor()
        {
            InitializeComponent();
        }

        #region Implementation of IClientComponentControlBuilder

        /// <summary>
        /// Controls the presentation of the Control on the Client Dialog.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new behavior object is built on each read. The toolbar and default controls
                // are shown, while resizing, partitions, create-copy, save-and-new and the enabled
                // check box are turned off.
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
        /// BindingSource on the Control that is being provided.
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get { return VeldadexGLMBindingSource; }
        }

        /// <summary>
        /// ErrorProvider on the Control that is being provided.
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get { return VeldadexGLMErrorProvider; }
        }

        /// <summary>
        /// HelpProvider for the Control that is being provided.
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get { return VeldadexGLMHelpProvider; }
        }

        /// <summary>
        /// ToolTip for the Control that is being provided.
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get { return VeldadexGLMToolTip; }
        }

        /// <summary>
        /// Gets/Sets the Data Service Object that is the selected object in the Clients Workplace.
        /// Restrictions apply for the object being a valid Type for the Components data in the Control
        /// </summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return _veldadexCcureGlobalLandingMatrix;  // return your data package
            }
            set                                 // Bind your data to your data package and/or form UI.
            {
                // The as-cast gives null for any other type, while the binding source below still
                // receives the original value.
                _veldadexCcureGlobalLandingMatrix = value as VeldadexCcureGlobalLandingMatrix;
                VeldadexGLMBindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// Gets the Help KeyWord for the Object being implemented.
        /// </summary>
        public string HelpKeyWord
        {
            get
            {
                return "Chapter4\\Veldadex_Global_LandingMatrix_DB.htm";
            }
        }

        /// <summary>
        /// Gets the help NameSpace for the Object being implemented.
        /// </summary>
        public string HelpNameSpace
        {
            get
            {
                return "help\\VELDADEX.chm";
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Called by the client when the object is canceled in the editor.
        /// Occurs after the object status is changed to ClientConstants.STATUS_CANCELED.
        /// </summary>
        public void Canceled(object sender, EventArgs args)
        {

        }

        /// <summary>
        /// Called by the client after the object is saved in the editor.
        /// Occurs after the Status of the object is change to ClientConstants.STATUS_DEFAULT.
        /// </summary>
        public void Saved(object sender, SaveObjectEventArgs args)
        {

        }

        /// <summary>
        /// Called by the client before the object is saved in the editor.
        /// Note that the Status of the object is change to ClientConstants.STATUS_WORKING on Create.
        /// Show state of ClientConstants.STATUS_ADD_NEW after you call MarkForCreate() to indicate your object is new.
        /// </summary>
        /// <param name="sender">The caller of this method.</param>
        /// <param name="args">The event arguments.</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                // Grid edits exist only in _landingMatrix until this point; here the whole buffer
                // is assigned to the object.
                _veldadexCcureGlobalLandingMatrix.LandingMatrixValues = _landingMatrix;
            }
            catch (Exception exception)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.Saving().  Exception Details: {0}", exception.Message);
                // The exception is not rethrown, so the caller is not told that the values were
                // not written.
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        #endregion

        #region Event Handlers

        private void VeldadexGlobalLandingMatrixEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs when the control loads. DataObject must already be set, because building
                // the grid reads the stored bytes from it.
                InitializeControls();
            }
            catch (Exception exception)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.VeldadexGlobalLandingMatrixEditor_Load().  Exception Details: {0}", exception.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Runs for each click on cell content. The handler toggles the cell's value itself and
        /// mirrors it into the matching bit of that floor's byte.
        /// </summary>
        private void GlobalLMDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                bool isRear = false;

                // The sender is the grid, despite the variable name. If it is not a DataGridView,
                // every later step is skipped.
                DataGridView clickedColumn = sender as DataGridView;
                // Clicks on cells of any other type change nothing.
                if (clickedColumn != null && clickedColumn.CurrentCell.GetType() != typeof(DataGridViewCheckBoxTextCell))
                {
                    return;
                }

                DataGridViewCheckBoxTextCell checkBoxTextCell = null;
                if (clickedColumn != null)
                    checkBoxTextCell = (DataGridViewCheckBoxTextCell) clickedColumn.Rows[e.RowIndex].Cells[e.ColumnIndex];

                // A cell with no value counts as unchecked, so the first click checks it.
                if (checkBoxTextCell != null && checkBoxTextCell.Value == null)
                {
                    checkBoxTextCell.Value = false;
                }

                // The new value comes from the text "True" or "False"; any other text leaves the
                // cell as it is.
                if (checkBoxTextCell != null)
                    switch (checkBoxTextCell.Value.ToString())
                    {
                        case "True":
                            checkBoxTextCell.Value = false;
                            break;
                        case "False":
                            checkBoxTextCell.Value = true;
                            break;
                    }

                // Columns 1 and 3 hold the rear side and columns 0 and 2 the front, matching the
                // header order of source front, source rear, destination front and destination
                // rear.
                if (e.ColumnIndex == 1 || e.ColumnIndex == 3)
                {
                    isRear = true;
                }

                if (checkBoxTextCell != null)
                {
                    // CreateDataGrid stores the 1-based floor number in each cell's tooltip, so
                    // the floor is read back from there instead of from the row. Example: clicking
                    // an unchecked cell in row index 4, column 3 checks it and calls
                    // SetLandingMatrix(5, true, 3), which sets bit 1 of _landingMatrix[4].
                    string floorNumber = checkBoxTextCell.ToolTipText;
                    if (Convert.ToBoolean(checkBoxTextCell.Value))
                    {
                        SetLandingMatrix(Convert.ToInt32(floorNumber), isRear, e.ColumnIndex);
                    }
                    else
                    {
                        ResetLandingMatrix(Convert.ToInt32(floorNumber), isRear, e.ColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.GlobalLMDataGridView_CellContentClick().  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        #endregion

        #region Private Methods

        private void InitializeControls()
        {
            try
            {
                CreateDataGrid();
                if (ParentForm != null)
                {
                    // Hides the host dialog's enabled check box by its name. If the parent has no
                    // control with that name, the lookup gives null, the exception is logged, and
                    // the tab caption below is not set.
                    ParentForm.Controls["enabledCheckBox"].Visible = false;
                }
                tabPageGeneralGLM.Text = Properties.Resources.Veldadex_TAB_General;
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.InitializeControls().  Exception Details: {0}", e.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        private void CreateDataGrid()
        {
            try
            {
                // Must run before the rows are filled, because every cell value comes from
                // _landingMatrix.
                SetLandingMatrixValues();

                DataGridViewCheckBoxTextColumn column1 = new DataGridViewCheckBoxTextColumn();
                DataGridViewCheckBoxTextColumn column2 = new DataGridViewCheckBoxTextColumn();
                DataGridViewCheckBoxTextColumn column3 = new DataGridViewCheckBoxTextColumn();
                DataGridViewCheckBoxTextColumn column4 = new DataGridViewCheckBoxTextColumn();

                // These four columns are the ones added to the grid here, so column indices 0 to 3
                // follow this order of adding.
                GlobalLMDataGridView.Columns.Add(column1);
                GlobalLMDataGridView.Columns.Add(column2);
                GlobalLMDataGridView.Columns.Add(column3);
                GlobalLMDataGridView.Columns.Add(column4);

                // User-added rows are disabled in the designer, so row indices 0 to 254 map to
                // floors 1 to 255.
                GlobalLMDataGridView.Rows.Add(255);
                for (int i = 0; i < 255; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        GlobalLMDataGridView.Rows[i].Cells[j].ToolTipText = (i + 1).ToString(CultureInfo.InvariantCulture);
                        bool value;
                        // Uses the same rear-column rule as the click handler, so a cell shows
                        // exactly the bit it will later change.
                        if (j == 1 || j == 3)
                        {
                            value = GetLandingMatrix(i + 1, true, j);
                        }
                        else
                        {
                            value = GetLandingMatrix(i + 1, false, j);
                        }
                        GlobalLMDataGridView.Rows[i].Cells[j].Value = value;
                    }
                }
                
                for (int i = 0; i < 4; i++)
                {
                    GlobalLMDataGridView.Columns[i].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }

                // These header texts fix what each column index means to the bit helpers below.
                GlobalLMDataGridView.Columns[0].HeaderText = Properties.Resources.Veldadex_SourceFront;
                GlobalLMDataGridView.Columns[1].HeaderText = Properties.Resources.Veldadex_SourceRear;
                GlobalLMDataGridView.Columns[2].HeaderText = Properties.Resources.Veldadex_DestinationFront;
                GlobalLMDataGridView.Columns[3].HeaderText = Properties.Resources.Veldadex_DestinationRear;
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.CreateDataGrid().  Exception Details: {0}", e.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        private void SetLandingMatrixValues()
        {
            try
            {
                // Null stored values mean the matrix has no content yet.
                if (_veldadexCcureGlobalLandingMatrix.LandingMatrixValues != null)
                {
                    Guid objectGUID = _veldadexCcureGlobalLandingMatrix.GUID;
                    object[] pars = { objectGUID };
                    // When stored values exist, the object is read again by GUID from the server
                    // and its bytes are used. The in-memory object is used only when that lookup
                    // returns nothing or fails.
                    VeldadexCcureGlobalLandingMatrix veldadexCcureObject = null;
                    try
                    {
                        veldadexCcureObject = ClientServerConnection.Instance.FindObject(typeof (VeldadexCcureGlobalLandingMatrix), "GUID = ?", pars) as VeldadexCcureGlobalLandingMatrix;
                    }
                    catch (DataServiceException lookupException)
                    {
                        string lookupMessage = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.SetLandingMatrixValues().  Exception Details: {0}", lookupException.Message);
                        ErrorHandler.WriteLogEntry(lookupMessage, EventLogEntryType.Error);
                    }
                    if (veldadexCcureObject != null)
                    {
                        _landingMatrix = (byte[]) veldadexCcureObject.LandingMatrixValues;
                    }
                    else
                    {
                        _landingMatrix = (byte[]) _veldadexCcureGlobalLandingMatrix.LandingMatrixValues;
                    }
                    // A shorter stored array is padded with zeros to 255 bytes so every floor
                    // index is valid. A longer one keeps its length.
                    if (_landingMatrix.Length < 255)
                    {
                        Array.Resize(ref _landingMatrix, 255);
                    }
                }
                else
                {
                    // Clears the existing buffer in place, so no earlier bits carry over.
                    for (int i = 0; i < 255; i++)
                    {
                        _landingMatrix[i] = 0;
                    }
                }
            }
            catch (DataServiceException exception)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.SetLandingMatrixValues().  Exception Details: {0}", exception.Message); 
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                // Rethrown so that CreateDataGrid's catch logs it again and stops before any
                // column or row is added.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a null edited object, is logged, and the buffer keeps
                // its previous content.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.GlobalLMDataGridView_CellContentClick().  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        // Set landing matrix when floor is enabled.
        private void SetLandingMatrix(int floorNumber, bool isRear, int columnIndex)
        {
            try
            {
                //Destination
                if (columnIndex == 2 || columnIndex == 3)
                {
                    // Example: for floor 5, destination rear sets bit 1, so _landingMatrix[4] goes
                    // from 0x08 to 0x0A. Other bits are left unchanged.
                    _landingMatrix[floorNumber - 1] |= (byte) (1 << (isRear ? 1 : 0));
                }
                    //Source
                else if (columnIndex == 0 || columnIndex == 1)
                {
                    // Source bits are bit 3 for front and bit 4 for rear. A column index outside 0
                    // to 3 changes nothing.
                    _landingMatrix[floorNumber - 1] |= (byte) (1 << (isRear ? 4 : 3));
                }
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.SetLandingMatrix().  Exception Details: {0}", e.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        // Reset landing matrix when floor is disabled.
        private void ResetLandingMatrix(int floorNumber, bool isRear, int columnIndex)
        {
            try
            {
                //Destination
                if (columnIndex == 2 || columnIndex == 3)
                {
                    // Clears only the one bit by AND-ing with its complement. Example: clearing
                    // destination front on 0x0B gives 0x0A.
                    _landingMatrix[floorNumber - 1] &= (byte) ~(1 << (isRear ? 1 : 0));
                }
                    //Source
                else if (columnIndex == 0 || columnIndex == 1)
                {
                    // Uses the same mask pattern for the source bits. A floor number outside 1 to
                    // 255 raises an index exception, which is only logged.
                    _landingMatrix[floorNumber - 1] &= (byte) ~(1 << (isRear ? 4 : 3));
                }
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.ResetLandingMatrix().  Exception Details: {0}", e.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        private bool GetLandingMatrix(int floorNumber, bool isRear, int columnIndex)
        {
            try
            {
                //Destination
                if (columnIndex == 2 || columnIndex == 3)
                {
                    // Any nonzero result of the mask counts as enabled.
                    return ((_landingMatrix[floorNumber - 1] & (1 << (isRear ? 1 : 0))) != 0);
                }
                    //Source
                else if (columnIndex == 0 || columnIndex == 1)
                {
                    return ((_landingMatrix[floorNumber - 1] & (1 << (isRear ? 4 : 3))) != 0);
                }
                // Column indices outside 0 to 3 read as unchecked.
                return false;
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexGlobalLandingMatrixEditor.GetLandingMatrix().  Exception Details: {0}", e.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                // A failure reads as unchecked, so one bad index does not stop CreateDataGrid from
                // filling the remaining cells.
                return false;
            }
        }

        #endregion
    }
}
