/*
 * Edits a per-floor landing matrix as a grid of 255 floor rows, each with Front and Rear check
 * boxes, inside a host form driven through the client component interfaces. The host sets
 * DataObject first. On Load, InitializeControls builds the grid, and building it starts with
 * SetLandingMatrixValues, which fills the LandingMatrix byte array from the server copy found by
 * GUID or from the object itself. Each check box click flips its cell and sets or clears one bit
 * in that same array. Saving hands the array back to the data object. LandingMatrix is the state
 * these steps share, so anything that changes the grid's meaning must change that array.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.NavigationFramework;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using System.Resources;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;


namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// Implements the builder and event interfaces so the host form can ask for its behavior,
    /// binding source, error, help and tooltip providers, and can call Canceled, Saving and Saved
    /// around a save.
    /// </summary>
    public class VeldadexDefaultLandingMatrixEditor : UserControl, IClientComponentControlBuilder,
        IClientComponentControlEvents
    {

        /// <summary>
        /// Static, so every instance of this editor writes through the same logger.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        private Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix _veldadexCCUREDefaultLandingMatrix;

        /// <summary>
        /// Unlike DataObject, setting this replaces only the field and leaves the binding source
        /// pointing at whatever it held before.
        /// </summary>
        public Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix TKCCUREDefaultLandingMatrix
        {
            get => _veldadexCCUREDefaultLandingMatrix;
            set => _veldadexCCUREDefaultLandingMatrix = value;
        }

        /// <summary>
        /// One byte per floor, where index 0 is floor 1. Bit 0 (value 1) marks a front landing and
        /// bit 1 (value 2) a rear landing, so a byte of 3 means both. It starts as 255 zero bytes
        /// and may be replaced by the stored array during load.
        /// </summary>
        private byte[] LandingMatrix = new byte[255];
        Hashtable FloorDetails = new Hashtable();
        
        public VeldadexDefaultLandingMatrixEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new settings object is built on each read. It hides save-and-new and create-copy,
        /// disables partitions and the enabled check box, and keeps the form from being resized.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                ClientComponentFormBehavior behavior = new ClientComponentFormBehavior();
                behavior.ShowDefaultControls = true;
                behavior.ShowToolBar = true;
                behavior.ShowSaveAndNew = false;
                behavior.PartitionEnabled = false;
                behavior.Sizable = false;
                behavior.ShowCreateCopy = false;
                behavior.EnabledCheckBoxEnabled = false;
                return behavior;
            }
        }

        public BindingSource ComponentBindingSource
        {
            get { return VeldadexDefaultLMbindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return VeldadexDefaultLMerrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return VeldadexDefaultLMhelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return VeldadexDefaultLMtoolTip; }
        }

        public IDataServiceObject DataObject
        {
            get { return _veldadexCCUREDefaultLandingMatrix; }
            // The as cast leaves the field null when value is of another type, while the binding
            // source still receives value itself. Load then relies on the field being set.
            set
            {
                _veldadexCCUREDefaultLandingMatrix = value as Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix;
                VeldadexDefaultLMbindingSource.DataSource = value;
            }
        }

        public string HelpKeyWord
        {
            // Topic path inside the compiled help file named by HelpNameSpace.
            get { return "Chapter5\\Veldadex_Default_LandingMatrix_DB.htm"; }
        }

        public string HelpNameSpace
        {
            get { return "help\\VELDADEX.chm"; }
        }

        
        public void Canceled(object sender, EventArgs args)
        {
        }

        
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        
        /// <summary>
        /// Grid clicks only change LandingMatrix, so this is the point where the edits reach the
        /// data object before it is saved. Any exception is logged and swallowed, so the save is
        /// not stopped here.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                _veldadexCCUREDefaultLandingMatrix.LandingMatrixValues = LandingMatrix;
            }
            catch (Exception exception)
            {
                var logMessage = string.Format(CultureInfo.InvariantCulture,"Exception: VeldadexDefaultLandingMatrixEditor.Saving().  Exception Details: {0}", exception.Message);
                _errorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, so the grid is built only once the control is
        /// shown and after the host has set DataObject.
        /// </summary>
        private void VeldadexDefaultLandingMatrixEditor_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeControls();
            }
            catch (Exception ex)
            {
                var logMessage =
                    string.Format(CultureInfo.InvariantCulture,
                        "Exception: VeldadexDefaultLandingMatrixEditor.BelreRenDefaultLandingMatrixEdito_Load().  Exception Details: {0}",
                        ex.Message);
                _errorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Order matters here. If CreateDataGrid throws, the enabled check box stays visible and
        /// the localized captions are not applied. The parent form must contain a control named
        /// enabledCheckBox, or the lookup fails and the captions are skipped the same way.
        /// </summary>
        private void InitializeControls()
        {
            try
            {

                CreateDataGrid();

                ParentForm.Controls["enabledCheckBox"].Visible = false;
                
                gbLandingMatrix.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_LandingMatrix;
                tabPageDefaultLM.Text = BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Veldadex_TAB_General;

            }
            catch (Exception exception)
            {
                var logMessage =
                    string.Format(CultureInfo.InvariantCulture,
                        "Exception: VeldadexDefaultLandingMatrixEditor.InitializeControls().  Exception Details: {0}",
                        exception.Message);
                _errorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Loads the matrix bytes first, so the check box values written into the rows below
        /// reflect the stored data.
        /// </summary>
        private void CreateDataGrid()
        {
            // Set Landing Matrix Values
            SetLandingMatrixValues();

            // Attached here rather than in InitializeComponent, so a second call to this method
            // would attach it, and add the columns and rows, again.
            dataGridViewLandingMatrix.DataError += new DataGridViewDataErrorEventHandler(dataGridViewLandingMatrix_DataError);

            // setup text boxes Column 0
            // Create a cell style shared by all columns
            DataGridViewCellStyle floorColumnCellStyle = new DataGridViewCellStyle();
            floorColumnCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            floorColumnCellStyle.BackColor = SystemColors.Control;
            floorColumnCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
                ((byte)(134)));
            floorColumnCellStyle.ForeColor = SystemColors.WindowText;
            // N0 shows floor numbers as whole numbers. This one style is shared by all three
            // columns.
            floorColumnCellStyle.Format = "N0";
            floorColumnCellStyle.NullValue = null;
            floorColumnCellStyle.SelectionBackColor = SystemColors.Highlight;
            floorColumnCellStyle.SelectionForeColor = SystemColors.HighlightText;
            floorColumnCellStyle.WrapMode = DataGridViewTriState.NotSet;

            // Column 0 holds the floor number and is read-only. Columns 1 and 2 follow, and the
            // click handler relies on that order to tell front from rear.
            DataGridViewTextBoxColumn dataGridViewLandingMatrixFloor = new DataGridViewTextBoxColumn();
            dataGridViewLandingMatrixFloor.ReadOnly = true;
            dataGridViewLandingMatrixFloor.Width = 137;
            dataGridViewLandingMatrixFloor.HeaderText = "Floor";
            dataGridViewLandingMatrixFloor.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLandingMatrixFloor.DefaultCellStyle = floorColumnCellStyle;
            dataGridViewLandingMatrixFloor.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

            // setup check box columns
            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrixFront = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrixFront.ReadOnly = false; // Check boxes must be editable!
            dataGridViewLandingMatrixFront.Width = 137;
            dataGridViewLandingMatrixFront.HeaderText = "Front";
            dataGridViewLandingMatrixFront.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLandingMatrixFront.DefaultCellStyle = floorColumnCellStyle;

            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrixRear = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrixRear.ReadOnly = false;
            dataGridViewLandingMatrixRear.Width = 137;
            dataGridViewLandingMatrixRear.HeaderText = "Rear";
            dataGridViewLandingMatrixRear.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewLandingMatrixRear.DefaultCellStyle = floorColumnCellStyle;


            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrixFloor);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrixFront);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrixRear);

            // AllowUserToAddRows is false, so there is no extra new-row line. Row i is floor i +
            // 1. For example, row 0 shows floor 1 and reads bits 0 and 1 of LandingMatrix[0].
            dataGridViewLandingMatrix.Rows.Add(255);
            for (int rowindex = 0; rowindex < 255; rowindex++)
            {
                dataGridViewLandingMatrix.Rows[rowindex].Cells[0].Value = rowindex + 1;
                bool _checked_value = GetLandingMatrix(rowindex + 1, false);
                dataGridViewLandingMatrix.Rows[rowindex].Cells[1].Value = _checked_value;
                _checked_value = GetLandingMatrix(rowindex + 1, true);
                dataGridViewLandingMatrix.Rows[rowindex].Cells[2].Value = _checked_value;
            }
        }

        /// <summary>
        /// Handling this event replaces the grid's default error dialog. Cancel is set so the
        /// operation that raised the error is abandoned.
        /// </summary>
        private void dataGridViewLandingMatrix_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Fires for clicks on cell content. Only check box text cells go on; a click on the floor
        /// column returns at once.
        /// </summary>
        private void dataGridViewLandingMatrix_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;

            if (dataGridView.CurrentCell.GetType() != typeof(DataGridViewCheckBoxTextCell))
            {
                return;
            }

            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                var cell = new DataGridViewCheckBoxTextCell();
                
                cell = (DataGridViewCheckBoxTextCell)dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                
                // A cell with no value counts as unchecked, so the first click checks it.
                if (cell.Value == null)
                {
                    cell.Value = false;
                }
                // Switch the check mark.
                switch (cell.Value.ToString())
                {
                    case "True":
                        cell.Value = false;
                        break;
                    case "False":
                        cell.Value = true;
                        break;
                }

                var text = cell.ToolTipText;

                // Row index + 1 is the floor number, since the helpers subtract 1 again. For
                // example, checking Rear on row 4 calls SetLandingMatrix(5, true), which turns
                // LandingMatrix[4] from 1 to 3.
                if (Convert.ToBoolean(cell.Value) == true)
                {
                    // Determine the column that the check box is in.
                    if (e.ColumnIndex == 1)
                    {
                        SetLandingMatrix(e.RowIndex + 1, false);
                    }
                    else if (e.ColumnIndex == 2)
                    {
                        SetLandingMatrix(e.RowIndex + 1, true);
                    }
                }
                else
                {
                    // Determine the column that the check box is in.
                    if (e.ColumnIndex == 1)
                    {
                        ResetLandingMatrix(e.RowIndex + 1, false);
                    }
                    else if (e.ColumnIndex == 2)
                    {
                        ResetLandingMatrix(e.RowIndex + 1, true);
                    }
                }
            }
        }
        
        // Helper methods
        private void SetLandingMatrixValues()
        {
            // A DataServiceException from the lookup is logged inside and never reaches the outer
            // catch. One raised elsewhere is rethrown to InitializeControls, which logs it. Any
            // other exception ends loading here, and the grid is built from whatever LandingMatrix
            // holds at that point.
            try
            {

                // A null stored matrix leaves the 255-byte array this control already holds and
                // zeroes it. A non-null one is replaced by the copy fetched from the server by
                // GUID, and by the in-memory copy only when that lookup finds nothing or fails.
                if (_veldadexCCUREDefaultLandingMatrix.LandingMatrixValues != null)
                {
                    Guid checkObjID  = _veldadexCCUREDefaultLandingMatrix.GUID;
                    string _filterStatement = "GUID = ?";
                    object[] _parameterValues = { checkObjID };
                    Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix matrix = null;
                    try
                    {
                        // Finds the stored object whose GUID equals the in-memory one. The ?
                        // placeholder is filled from _parameterValues.
                        matrix = ClientServerConnection.Instance.FindObject(typeof(Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix), _filterStatement, _parameterValues) as Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix;
                    }
                    catch (DataServiceException lookupException)
                    {
                        var lookupMessage = string.Format(CultureInfo.InvariantCulture, "Exception: VeldadexDefaultLandingMatrixEditor.SetLandingMatrixValues().  Exception Details: {0}", lookupException.Message);
                        _errorHandler.WriteLogEntry(lookupMessage, EventLogEntryType.Error);
                    }

                    if (matrix != null)
                    {
                        LandingMatrix = (byte[])matrix.LandingMatrixValues;
                    }
                    else
                    {
                        LandingMatrix = (byte[])_veldadexCCUREDefaultLandingMatrix.LandingMatrixValues;
                    }
                    
                    // Array.Resize copies the existing bytes into a new 255-byte array padded with
                    // zeros. An array longer than 255 is kept whole, but only its first 255 bytes
                    // appear in the grid.
                    if (LandingMatrix.Length < 255) 
                    { // make sure our landing matrix is big enough, pad it out if not.
                        Array.Resize(ref LandingMatrix, 255);
                    }
                }
                else
                {
                    for (int i = 0; i < 255; i++)
                    {
                        LandingMatrix[i] = 0;
                    }
                }
            }
            catch (DataServiceException dse)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", dse.Message);
                throw dse;
            }
            catch (Exception ex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }
        
        /// <summary>
        /// ORs in one bit and leaves the other bits of that floor's byte unchanged. floor_number
        /// must be 1 or more and no larger than the array length, or indexing throws.
        /// </summary>
        private void SetLandingMatrix(int floor_number, bool isRear)
        {
            LandingMatrix[floor_number - 1] |= (byte)((1 << (isRear ? 1 : 0)));
        }
        private void ResetLandingMatrix(int floor_number, bool isRear)
        {
            // The inverted mask keeps every bit except the chosen one. For rear it is ~2, which as
            // a byte is 253, so a byte of 3 becomes 3 & 253 = 1, leaving front set.
            LandingMatrix[floor_number - 1] &= (byte)~((1 << (isRear ? 1 : 0)));
        }

        /// <summary>
        /// True when the chosen bit is set. Bits above bit 1 are kept by the set and clear helpers
        /// but never shown.
        /// </summary>
        private bool GetLandingMatrix(int floor_number, bool isRear)
        {
            return (LandingMatrix[floor_number - 1] & (1 << (isRear ? 1 : 0))) != 0;
        }


        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the binding source, tooltip and error provider. The
            // help provider is created outside it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the tab control, tab page, group box and grid, and sets the grid so users cannot
        /// add, delete or resize rows or columns. It wires CellContentClick and Load here; the
        /// three visible columns are added later, in CreateDataGrid.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VeldadexDefaultLandingMatrixEditor));
            this.VeldadexDefaultLMbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.VeldadexDefaultLMtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.VeldadexDefaultLMerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.VeldadexDefaultLMhelpProvider = new System.Windows.Forms.HelpProvider();
            this.tabControlDefaultLM = new System.Windows.Forms.TabControl();
            this.tabPageDefaultLM = new System.Windows.Forms.TabPage();
            this.gbLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.dataGridViewLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.dataGridViewLandingMatrix1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexDefaultLMbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexDefaultLMerrorProvider)).BeginInit();
            this.tabControlDefaultLM.SuspendLayout();
            this.tabPageDefaultLM.SuspendLayout();
            this.gbLandingMatrix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).BeginInit();
            this.SuspendLayout();
            // 
            // VeldadexDefaultLMerrorProvider
            // 
            this.VeldadexDefaultLMerrorProvider.ContainerControl = this;
            // 
            // tabControlDefaultLM
            // 
            this.tabControlDefaultLM.Controls.Add(this.tabPageDefaultLM);
            resources.ApplyResources(this.tabControlDefaultLM, "tabControlDefaultLM");
            this.tabControlDefaultLM.Name = "tabControlDefaultLM";
            this.tabControlDefaultLM.SelectedIndex = 0;
            // 
            // tabPageDefaultLM
            // 
            this.tabPageDefaultLM.Controls.Add(this.gbLandingMatrix);
            resources.ApplyResources(this.tabPageDefaultLM, "tabPageDefaultLM");
            this.tabPageDefaultLM.Name = "tabPageDefaultLM";
            this.tabPageDefaultLM.UseVisualStyleBackColor = true;
            // 
            // gbLandingMatrix
            // 
            this.gbLandingMatrix.Controls.Add(this.dataGridViewLandingMatrix);
            this.gbLandingMatrix.ExtValue = 0;
            resources.ApplyResources(this.gbLandingMatrix, "gbLandingMatrix");
            this.gbLandingMatrix.Name = "gbLandingMatrix";
            this.gbLandingMatrix.TabStop = false;
            // 
            // dataGridViewLandingMatrix
            // 
            this.dataGridViewLandingMatrix.AllowUserToAddRows = false;
            this.dataGridViewLandingMatrix.AllowUserToDeleteRows = false;
            this.dataGridViewLandingMatrix.AllowUserToResizeColumns = false;
            this.dataGridViewLandingMatrix.AllowUserToResizeRows = false;
            this.dataGridViewLandingMatrix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewLandingMatrix.ControlChanged = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewLandingMatrix, "dataGridViewLandingMatrix");
            this.dataGridViewLandingMatrix.Name = "dataGridViewLandingMatrix";
            this.dataGridViewLandingMatrix.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewLandingMatrix_CellContentClick);
            // 
            // dataGridViewLandingMatrix1
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix1, "dataGridViewLandingMatrix1");
            this.dataGridViewLandingMatrix1.Name = "dataGridViewLandingMatrix1";
            this.dataGridViewLandingMatrix1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix2
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix2, "dataGridViewLandingMatrix2");
            this.dataGridViewLandingMatrix2.Name = "dataGridViewLandingMatrix2";
            this.dataGridViewLandingMatrix2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix3
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix3, "dataGridViewLandingMatrix3");
            this.dataGridViewLandingMatrix3.Name = "dataGridViewLandingMatrix3";
            this.dataGridViewLandingMatrix3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix4
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix4, "dataGridViewLandingMatrix4");
            this.dataGridViewLandingMatrix4.Name = "dataGridViewLandingMatrix4";
            this.dataGridViewLandingMatrix4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix5
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix5, "dataGridViewLandingMatrix5");
            this.dataGridViewLandingMatrix5.Name = "dataGridViewLandingMatrix5";
            this.dataGridViewLandingMatrix5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix6
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix6, "dataGridViewLandingMatrix6");
            this.dataGridViewLandingMatrix6.Name = "dataGridViewLandingMatrix6";
            this.dataGridViewLandingMatrix6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix7
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix7, "dataGridViewLandingMatrix7");
            this.dataGridViewLandingMatrix7.Name = "dataGridViewLandingMatrix7";
            this.dataGridViewLandingMatrix7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix8
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix8, "dataGridViewLandingMatrix8");
            this.dataGridViewLandingMatrix8.Name = "dataGridViewLandingMatrix8";
            this.dataGridViewLandingMatrix8.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // VeldadexDefaultLandingMatrixEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlDefaultLM);
            this.Name = "VeldadexDefaultLandingMatrixEditor";
            this.Load += new System.EventHandler(this.VeldadexDefaultLandingMatrixEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexDefaultLMbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexDefaultLMerrorProvider)).EndInit();
            this.tabControlDefaultLM.ResumeLayout(false);
            this.tabPageDefaultLM.ResumeLayout(false);
            this.gbLandingMatrix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion

        /// <summary>
        /// Fields created by InitializeComponent. The binding source, providers and tooltip are the
        /// ones handed to the host through the Component properties.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BindingSource VeldadexDefaultLMbindingSource;
        private ToolTip VeldadexDefaultLMtoolTip;
        private ErrorProvider VeldadexDefaultLMerrorProvider;
        private HelpProvider VeldadexDefaultLMhelpProvider;
        private TabControl tabControlDefaultLM;
        private TabPage tabPageDefaultLM;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewLandingMatrix;
        private DataGridViewCheckBoxColumn dataGridViewLandingMatrix1;
        private DataGridViewCheckBoxColumn dataGridViewLandingMatrix2;
        private DataGridViewCheckBoxColumn dataGridViewLandingMatrix3;
        private DataGridViewCheckBoxColumn dataGridViewLandingMatrix4;
        private DataGridViewCheckBoxColumn dataGridViewLandingMatrix5;
        private DataGridViewCheckBoxColumn dataGridViewLandingMatrix6;
        private DataGridViewCheckBoxColumn dataGridViewLandingMatrix7;
        private DataGridViewCheckBoxColumn dataGridViewLandingMatrix8;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox gbLandingMatrix;

    }
}
