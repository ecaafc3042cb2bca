/*
 * Provides a WinForms editor for a clearance landing matrix object: a grid where the user ticks
 * which of 128 front and 128 rear floors apply, plus a home floor, a home side and a clearance. On
 * Load, InitializeControls calls CreateDataGrid, which first fills the 32-byte LandingMatrix field
 * through SetLandingMatrixValues and then draws one check box cell per floor; it then sets labels,
 * the home side radio buttons and the elevator system name. Each cell click flips one bit per
 * floor in LandingMatrix through SetLandingMatrix or ResetLandingMatrix. The Saving handler writes
 * that array and the chosen side back onto the data object. The data object must be assigned
 * through DataObject before Load, because every step of the load path reads
 * _lanlaVelClearanceLandingMatrix.
 */
#region Namespace Inclusions

using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Shared;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Client.BelreRen.Properties;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;


#endregion

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
	/// <summary>
	/// Implements the framework's builder and event interfaces. The properties hand the host this
	/// control's binding source, providers, help settings and behavior flags, and Canceled, Saved
	/// and Saving are the callbacks the host invokes around object creation and saving.
	/// </summary>
	public class BelreRenClearanceLandingMatrixEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
	{
        #region Declarations
        public static readonly TraceSwitch _drateNexDefLMClientTraceSwitch = new TraceSwitch("BelreRenClearanceLandingMatrix Integration", "BelreRen ES Default LandingMatrix Integration Trace switch");
        /// <summary>
        /// Static, so every instance logs through the same logger; each catch block in this class
        /// that logs writes its entry with EventLogEntryType.Error.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);
        /// <summary>
        /// The object being edited; the load path, ValidateClearance and Saving all read it without
        /// a null check.
        /// </summary>
        private LanlaVelClearanceLandingMatrix _lanlaVelClearanceLandingMatrix;

        /// <summary>
        /// Reads and writes the same field as DataObject, but its setter does not rebind
        /// TKClearanceLMbindingSource, so the designer bindings for ClearanceName and HomeFloor
        /// keep the previous object.
        /// </summary>
        public LanlaVelClearanceLandingMatrix TKCCUREClearanceLandingMatrix
        {
            get { return _lanlaVelClearanceLandingMatrix; }
            set { _lanlaVelClearanceLandingMatrix = value; }
        }

        /// <summary>
        /// One bit per floor: bytes 0 to 15 hold front floors 1 to 128 and bytes 16 to 31 hold rear
        /// floors 1 to 128. A set bit is shown as an unchecked grid cell. SetLandingMatrixValues
        /// may replace this array with the one read from the data object.
        /// </summary>
        private byte[] LandingMatrix = new byte[32];
        #endregion
        #region public properties

        /// <summary>
        /// Builds only the designer controls; everything that depends on the data object waits for
        /// the Load event.
        /// </summary>
        public BelreRenClearanceLandingMatrixEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets the behavior of the control.
		/// </summary>
		public ClientComponentFormBehavior Behavior
		{
			get
			{
				// A new instance is built on every read, so the host cannot change these flags on
				// a shared object; copy and save-and-new are off, the form is not resizable and
				// the enabled check box is disabled.
				ClientComponentFormBehavior behavior = new ClientComponentFormBehavior
				{
					ShowDefaultControls = true,
					ShowToolBar = true,
					ShowSaveAndNew = false,
					PartitionEnabled = true,
					Sizable = false,
					ShowCreateCopy = false,
					EnabledCheckBoxEnabled = false
				};
				return behavior;
			}
		}

		/// <summary>
		/// Gets the components binding source.
		/// </summary>
		public BindingSource ComponentBindingSource
		{
			// The DataObject setter points this source at the edited object; the designer binds
			// the clearance selector's Text to ClearanceName and numForFloors.Value to HomeFloor
			// through it.
			get { return TKClearanceLMbindingSource; }
		}

		/// <summary>
		/// Gets the components error provider.
		/// </summary>
		public ErrorProvider ComponentErrorProvider
		{
			get { return TKClearanceLMerrorProvider; }
		}

		/// <summary>
		/// Gets the components help provider.
		/// </summary>
		public HelpProvider ComponentHelpProvider
		{
			get { return TKClearanceLMhelpProvider; }
		}

		/// <summary>
		/// Gets the components tool tip.
		/// </summary>
		public ToolTip ComponentToolTip
		{
			get { return TKClearanceLMtoolTip; }
		}

		/// <summary>
		/// Gets or sets the component's data object.
		/// </summary>
		public IDataServiceObject DataObject
		{
			get { return _lanlaVelClearanceLandingMatrix; }
			set
			{
				// The as cast yields null for any other type, so a wrong object leaves the typed
				// field null while the binding source still receives the raw value on the next
				// line.
				_lanlaVelClearanceLandingMatrix = value as LanlaVelClearanceLandingMatrix;
				this.TKClearanceLMbindingSource.DataSource = value;
			}
		}

		/// <summary>
		/// Gets the help key word.
		/// </summary>
		public string HelpKeyWord
		{
			get { return @"Chapter6/TK_Clearance_Landing_DB.htm"; }
		}

		/// <summary>
		/// Gets the help name space.
		/// </summary>
		public string HelpNameSpace
		{
			get { return "help\\TK.chm"; }
		} 
        #endregion

        #region public methods

        /// <summary>
        /// Called if the object creation is canceled.
        /// </summary>
        /// <param name="sender">The object generating the event.</param>
        /// <param name="args">Arguments associated with the event.</param>
        public void Canceled(object sender, EventArgs args)
        {
            // Only traces; grid edits live in LandingMatrix and reach the object only in Saving.
            Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenClearanceLandingMatrixEditor.Canceled()"));
        }

        /// <summary>
        /// Called after the object has been saved. 
        /// </summary>
        /// <param name="sender">The object generating the event.</param>
        /// <param name="args">The <see cref="SaveObjectEventArgs"/> instance containing the event data.</param>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
            // Only traces; nothing is refreshed after the save.
            Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenClearanceLandingMatrixEditor.Saved()"));
        }
        /// <summary>
        /// Called before a landing matrix object is saved.
        /// </summary>
        /// <param name="sender">The object generating the event.</param>
        /// <param name="args">The <see cref="SaveObjectEventArgs"/> instance containing the event data.</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // LandingMatrix is copied onto the object before validation, so the object holds the
            // edited bits even when the save is then cancelled. Any exception is logged by the
            // catch below and Cancel is left unchanged.
            try
            {
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenESEditor.Saving()"));
                //Need to save the properties before CM Saves it

                _lanlaVelClearanceLandingMatrix.LandingMatrixValues = LandingMatrix;
                // Template objects may be saved without a clearance; only non-template objects
                // must pass ValidateClearance.
                if (!_lanlaVelClearanceLandingMatrix.Template)
                {
                    if (!ValidateClearance())
                    {
                        // Setting Cancel stops the host's save; the error icon set by
                        // ValidateClearance stays on the clearance selector.
                        args.CancelArgs.Cancel = true;
                        return;
                    }
                }
                // SIDE_NONE is stored only when neither radio button is checked; the designer
                // starts with the front button checked.
                FloorSide floorside = FloorSide.SIDE_NONE;
                if (rdBoxFront.Checked)
                {
                    floorside = FloorSide.FRONT;
                }
                else if (rdBoxRear.Checked)
                {
                    floorside = FloorSide.REAR;
                }
                _lanlaVelClearanceLandingMatrix.HomeFloorSide = floorside;

            }
            catch (Exception ex)
            {
                // The message carries only ex.Message, not the stack trace.
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenClearanceLandingMatrixEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, errorMessage);
            }
        }

        /// <summary>
        /// Rejects any ClearanceIndex of zero or below, so 0 fails and 1 passes, and on failure
        /// puts the TK_ClearanceEmpty resource text on the selection control through the error
        /// provider.
        /// </summary>
        private bool ValidateClearance()
        {
            if (_lanlaVelClearanceLandingMatrix.ClearanceIndex <= 0)
            {
                TKClearanceLMerrorProvider.SetError(selectionControlClearanceName, Resources.TK_ClearanceEmpty);
                return false;
            }
            return true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// BelreRenClearanceLandingMatrixEditor  form load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        
        private void BelreRenClearanceLandingMatrixEditor_Load(object sender, EventArgs e)
        {
            // Catching here keeps a failure during setup from escaping the Load event; the control
            // still shows, with whatever setup finished before the exception.
            try
            {
                InitializeControls();
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenClearanceLandingMatrixEditor.BelreRenClearanceLandingMatrixEdito_Load().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, errorMessage);
            }
        }

        /// <summary>
        /// InitializeControls
        /// </summary>
        private void InitializeControls()
        {
            // Steps run in order inside one try, so an exception in any step skips the rest and is
            // logged below; this includes DataServiceException rethrown by SetLandingMatrixValues
            // or SetElevatorSystemName. The lookup of enabledCheckBox needs a parent form that
            // holds a control with that name, otherwise the Visible assignment throws and the
            // later steps are skipped.
            try
            {
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenClearanceLandingMatrixEditor.InitializeControls()"));
                
                // Create Landing matrix grid
                CreateDataGrid();

                // Label and tab captions come from the project's resource strings rather than the
                // designer.
                lblElevatorSystemID.Text = Resources.TK_Floor_lblElevatorSystem;
                lblClearanceID.Text = Resources.TK_lblClearanceID;
                gbLandingMatrix.Text = Resources.TK_LandingMatrix;
                // Hide Enable checkbox.
                this.ParentForm.Controls["enabledCheckBox"].Visible = false;
                tabPageClearanceLM.Text = Resources.TK_TAB_General;
               
                this.lblHomeFloor.Text = Resources.BelreRen_lblHomeFloor;
                this.rdBoxFront.Text = Resources.BelreRen_Kiosk_Front;
                this.rdBoxRear.Text = Resources.BelreRen_Kiosk_Rear;

                int HomeFloor = _lanlaVelClearanceLandingMatrix.HomeFloor;
                FloorSide HomeFloorSide = _lanlaVelClearanceLandingMatrix.HomeFloorSide;
                // 128 matches the floors per side in the grid; the designer sets the minimum to 0,
                // and the value itself is bound to HomeFloor.
                numForFloors.Maximum = 128;

                // Any FloorSide other than FRONT or REAR leaves the designer default, so the front
                // button stays checked.
                if (HomeFloorSide == FloorSide.FRONT)
                {
                    this.rdBoxFront.Checked = true;
                }
                else if (HomeFloorSide == FloorSide.REAR)
                {
                    this.rdBoxRear.Checked = true;
                }

                // Disable the Add button of Clearance object. There is an issue with Instant, new WebEntry etc.
                selectionControlClearanceName.EnableGroupButton = false;
                // Group selection is turned off on the clearance selector as well as its group
                // button.
                selectionControlClearanceName.GroupsEnabled = false;

                //Set txtElevatorSystemID
                SetElevatorSystemName();
                

            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenClearanceLandingMatrixEditor.InitializeControls().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, errorMessage);
            }

        }

        /// <summary>
        /// Creates the data grid.
        /// </summary>
        private void CreateDataGrid()
        {
            // Must run before the loops below, which read LandingMatrix bit by bit.
            SetLandingMatrixValues();

            // Subscribed here, so the handler is attached once per call; InitializeControls is the
            // only caller shown.
            dataGridViewLandingMatrix.DataError += dataGridViewLandingMatrix_DataError;

            // Defines a new cell style for the landing matrix columns.

            System.Windows.Forms.DataGridViewCellStyle columnCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            // One style object is shared by all eight columns, with the same settings the designer
            // gives the grid's default cell style.
            columnCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            columnCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnCellStyle.Format = "N0";
            columnCellStyle.NullValue = null;
            columnCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;

            //Defines a new column
            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrix1 = new DataGridViewCheckBoxTextColumn();
            // These locals share names with the designer's fields but are separate objects; the
            // grid's columns are these DataGridViewCheckBoxTextColumn instances, which gives the
            // cells the type the click handler checks for.
            dataGridViewLandingMatrix1.ReadOnly = false;
            dataGridViewLandingMatrix1.Width = 50;
            dataGridViewLandingMatrix1.DefaultCellStyle = columnCellStyle;

            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrix2 = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrix2.ReadOnly = false;
            dataGridViewLandingMatrix2.Width = 50;
            dataGridViewLandingMatrix2.DefaultCellStyle = columnCellStyle;

            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrix3 = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrix3.ReadOnly = false;
            dataGridViewLandingMatrix3.Width = 50;
            dataGridViewLandingMatrix3.DefaultCellStyle = columnCellStyle;

            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrix4 = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrix4.ReadOnly = false;
            dataGridViewLandingMatrix4.Width = 50;
            dataGridViewLandingMatrix4.DefaultCellStyle = columnCellStyle;

            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrix5 = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrix5.ReadOnly = false;
            dataGridViewLandingMatrix5.Width = 50;
            dataGridViewLandingMatrix5.DefaultCellStyle = columnCellStyle;

            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrix6 = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrix6.ReadOnly = false;
            dataGridViewLandingMatrix6.Width = 50;
            dataGridViewLandingMatrix6.DefaultCellStyle = columnCellStyle;

            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrix7 = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrix7.ReadOnly = false;
            dataGridViewLandingMatrix7.Width = 50;
            dataGridViewLandingMatrix7.DefaultCellStyle = columnCellStyle;

            DataGridViewCheckBoxTextColumn dataGridViewLandingMatrix8 = new DataGridViewCheckBoxTextColumn();
            dataGridViewLandingMatrix8.ReadOnly = false;
            // The eighth column is 60 wide while the other seven are 50.
            dataGridViewLandingMatrix8.Width = 60;
            dataGridViewLandingMatrix8.DefaultCellStyle = columnCellStyle;

            //// Add the column to the dataGrid's columns collection.
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrix1);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrix2);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrix3);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrix4);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrix5);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrix6);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrix7);
            dataGridViewLandingMatrix.Columns.Add(dataGridViewLandingMatrix8);

            //32 rows for 256 floors (128 front + 128 rear )
            this.dataGridViewLandingMatrix.Rows.Add(32);

            // Set tooltip and Value for Front floors
            for (int row = 0; row < 16; row++)
            {
                // Rows 0 to 15 are the front floors, 8 per row, filling 128 cells for 128 front
                // floors.
                for (int col = 0; col < 8; col++)
                {
                    // The tooltip is the floor number plus a side letter, and the click handler
                    // parses it back: row 1, column 1 gives (1*8+1)+1 = 10, so "10F".
                    dataGridViewLandingMatrix.Rows[row].Cells[col].ToolTipText = ((row * 8 + col) + 1).ToString() + "F";
                    byte LandingMatrixValue = GetLandingMatrix(((row * 8 + col) + 1), isRear: false);
                    // The display is inverted: a set bit gives false (unchecked) and a clear bit
                    // gives true. With the default of all 0xFF bytes every cell starts unchecked.
                    dataGridViewLandingMatrix.Rows[row].Cells[col].Value = !(Convert.ToBoolean(LandingMatrixValue));
                }
            }

            // Set tooltip and Value for Rear floors
            for (int row = 16; row < 32; row++)
            {
                for (int col = 0; col < 8; col++)
                {
                    // Rear numbering restarts at 1 from row 16: row 17, column 1 gives
                    // ((17-16)*8+1)+1 = 10, so "10R", which GetLandingMatrix reads from byte 17,
                    // bit 1.
                    dataGridViewLandingMatrix.Rows[row].Cells[col].ToolTipText = (((row - 16) * 8 + col) + 1).ToString() + "R";
                    byte LandingMatrixValue = GetLandingMatrix(((row - 16) * 8 + col) + 1, isRear: true);
                    dataGridViewLandingMatrix.Rows[row].Cells[col].Value = !(Convert.ToBoolean(LandingMatrixValue));
                }
            }
        }

        /// <summary>
        /// Handles the DataError event of the dataGridViewLandingMatrix control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewDataErrorEventArgs"/> instance containing the event data.</param>
        private void dataGridViewLandingMatrix_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            //No Data Error
            e.Cancel = true;
        }

  
        /// <summary>
        /// Sets the name of the elevator system.
        /// </summary>
        private void SetElevatorSystemName()
        {
            // New objects take their elevator identity from the parent found by ParentObjectID,
            // copying its GUID and ObjectID and using that ObjectID as FolderID. If no parent is
            // found, nothing is written and the textbox stays empty.
            try
            {
                if (_lanlaVelClearanceLandingMatrix.State == ObjectState.New)
                {
                    int ParentObjectID = _lanlaVelClearanceLandingMatrix.ParentObjectID;
                    string whereClause = "ObjectID = ?";
                    object[] parameters = { ParentObjectID };
                    LanlaVelES es = ClientServerConnection.Instance.FindObject(typeof(LanlaVelES), whereClause, parameters) as LanlaVelES;

                    if (es != null)
                    {
                        txtElevatorSystemID.Text = es.Name;
                        _lanlaVelClearanceLandingMatrix.ElevatorGUID = es.GUID;
                        _lanlaVelClearanceLandingMatrix.ElevatorObjectID = es.ObjectID;
                        _lanlaVelClearanceLandingMatrix.FolderID = es.ObjectID;
                    }
                }
                else
                {
                    // Existing objects already carry ElevatorObjectID, so only the displayed name
                    // is looked up.
                    int ParentObjectID = _lanlaVelClearanceLandingMatrix.ElevatorObjectID;
                    string whereClause = "ObjectID = ?";
                    object[] parameters = { ParentObjectID };
                    LanlaVelES es = ClientServerConnection.Instance.FindObject(typeof(LanlaVelES), whereClause, parameters) as LanlaVelES;

                    if (es != null)
                    {
                        txtElevatorSystemID.Text = es.Name;
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // Rethrown so that InitializeControls' catch logs it and skips the rest of its
                // setup.
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is formatted and dropped, and the method returns with the
                // textbox unchanged.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// OnClick event with the Landing Matrix Check boxes
        /// Handles the CellContentClick event of the dataGridViewLandingMatrix control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void dataGridViewLandingMatrix_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The sender is the grid itself; CurrentCell is checked first so that clicks on cells
            // of any other type do nothing.
            System.Windows.Forms.DataGridView currentCell = sender as System.Windows.Forms.DataGridView;
            if (currentCell.CurrentCell.GetType() != typeof( DataGridViewCheckBoxTextCell))
            {
                return;
            }
                
            DataGridViewCheckBoxTextCell c = new DataGridViewCheckBoxTextCell();
            c = (DataGridViewCheckBoxTextCell)currentCell.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // A null value counts as unchecked, so the first click on such a cell makes it
            // checked.
            if (c.Value == null)
            {
                c.Value = false;
            }
            // The grid does not toggle these cells itself; this switch flips the value, and any
            // string other than "True" or "False" leaves it as it is.
            switch (c.Value.ToString())
            {
                case "True":
                    c.Value = false;
                    break;
                case "False":
                    c.Value = true;
                    break;
            }
            // The tooltip carries the floor and side, so "23R" becomes rear floor 23 once the
            // letter is removed.
            string fl = c.ToolTipText;
            // The new unchecked state sets the bit and the new checked state clears it, matching
            // the inverted display in CreateDataGrid.
            if (!Convert.ToBoolean(c.Value))
            {
                if (fl.Contains('F'))
                {
                    SetLandingMatrix(Convert.ToInt32(fl.Replace("F", "")), isRear: false);
                }
                else if (fl.Contains('R'))
                {
                    SetLandingMatrix(Convert.ToInt32(fl.Replace("R", "")), isRear: true);
                }
            }
            else
            {
                if (fl.Contains('F'))
                {
                    ResetLandingMatrix(Convert.ToInt32(fl.Replace("F", "")), isRear: false);
                }
                else if (fl.Contains('R'))
                {
                    ResetLandingMatrix(Convert.ToInt32(fl.Replace("R", "")), isRear: true);
                }
            }
           
        }

        /// <summary>
        /// Sets the landing matrix values retrieved from the database.
        /// </summary>
        private void SetLandingMatrixValues()
        {
            // When the object already has values, a fresh copy is fetched from the server by
            // ObjectID and preferred, with the in-memory array as fallback. Either array then
            // replaces LandingMatrix, and CreateDataGrid reads bytes 0 to 31, so it needs at least
            // 32 entries.
            try
            {
                
                if (this._lanlaVelClearanceLandingMatrix.LandingMatrixValues != null)
                {
                    int objectID = this._lanlaVelClearanceLandingMatrix.ObjectID;
                    string whereClause = "ObjectID = ?";
                    object[] parameters = { objectID };
                    LanlaVelClearanceLandingMatrix lanlaVelClearanceLandingMatrix = ClientServerConnection.Instance.FindObject(typeof(LanlaVelClearanceLandingMatrix), whereClause, parameters) as LanlaVelClearanceLandingMatrix;
                    if (lanlaVelClearanceLandingMatrix != null)
                    {
                        LandingMatrix = (Byte[]) ( lanlaVelClearanceLandingMatrix.LandingMatrixValues);
                    }
                    else
                    {
                        LandingMatrix = (Byte[])(this._lanlaVelClearanceLandingMatrix.LandingMatrixValues);
                    }
                }
                else
                {
                    // With no stored values every byte becomes 0xFF, so every bit is set and every
                    // grid cell starts unchecked.
                    for(int i = 0; i < 32; i++)
                    {
                        LandingMatrix[i] = byte.MaxValue;
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // Rethrown so that InitializeControls logs it and stops before building the grid.
                throw ex;
            }
            catch (Exception ex)
            {
                // Other exceptions are dropped and LandingMatrix keeps its earlier contents.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Expects floor_number from 1 to 128 on each side. Modulo binds tighter than the shift, so
        /// the mask is 1 &lt;&lt; ((floor-1) % 8); the rear offset of 128 moves to bytes 16 to 31
        /// without changing the bit, because 128 is a multiple of 8. Front floor 10: byte 9/8 = 1,
        /// mask 0x02, so byte 1 |= 0x02.
        /// </summary>
        private void SetLandingMatrix(int floor_number, bool isRear = false)
        {
            LandingMatrix[(floor_number -1 + (isRear?128:0)) / 8] |= (byte)(1 << ((floor_number - 1)) % 8);
        }

        /// <summary>
        /// Clears the same bit SetLandingMatrix sets; rear floor 3: byte (2+128)/8 = 16, and byte
        /// 16 is ANDed with ~0x04.
        /// </summary>
        private void ResetLandingMatrix(int floor_number, bool isRear = false)
        {
            LandingMatrix[(floor_number - 1 + (isRear ? 128 : 0)) / 8] &= (byte)~(1 << ((floor_number - 1)) % 8);
        }

        /// <summary>
        /// Returns the masked byte, which is either 0 or the bit's own value rather than 1; front
        /// floor 10 returns 2 when set. CreateDataGrid only tests whether it is nonzero.
        /// </summary>
        private byte GetLandingMatrix(int floor_number, bool isRear = false)
        {
            return (byte)(LandingMatrix[(floor_number - 1 + (isRear ? 128 : 0)) / 8] & (byte)(1 << ((floor_number - 1)) % 8));
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the binding source, tooltip and error provider, so
            // disposing it releases those along with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelreRenClearanceLandingMatrixEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.txtElevatorSystemID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.TKClearanceLMbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblElevatorSystemID = new System.Windows.Forms.Label();
            this.lblClearanceID = new System.Windows.Forms.Label();
            this.TKClearanceLMtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.TKClearanceLMerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TKClearanceLMhelpProvider = new System.Windows.Forms.HelpProvider();
            this.tabControlClearanceLM = new System.Windows.Forms.TabControl();
            this.tabPageClearanceLM = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelCLM = new System.Windows.Forms.TableLayoutPanel();
            this.selectionControlClearanceName = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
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
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblHomeFloor = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.numForFloors = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown();
            this.rdBoxRear = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton();
            this.rdBoxFront = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton();
            this.grbFrontRear = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.TKClearanceLMbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TKClearanceLMerrorProvider)).BeginInit();
            this.tabControlClearanceLM.SuspendLayout();
            this.tabPageClearanceLM.SuspendLayout();
            this.tableLayoutPanelCLM.SuspendLayout();
            this.gbLandingMatrix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numForFloors)).BeginInit();
            this.grbFrontRear.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtElevatorSystemID
            // 
            resources.ApplyResources(this.txtElevatorSystemID, "txtElevatorSystemID");
            this.txtElevatorSystemID.Name = "txtElevatorSystemID";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.txtElevatorSystemID, ((bool)(resources.GetObject("txtElevatorSystemID.ShowHelp"))));
            // 
            // lblElevatorSystemID
            // 
            resources.ApplyResources(this.lblElevatorSystemID, "lblElevatorSystemID");
            this.lblElevatorSystemID.Name = "lblElevatorSystemID";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.lblElevatorSystemID, ((bool)(resources.GetObject("lblElevatorSystemID.ShowHelp"))));
            // 
            // lblClearanceID
            // 
            resources.ApplyResources(this.lblClearanceID, "lblClearanceID");
            this.lblClearanceID.Name = "lblClearanceID";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.lblClearanceID, ((bool)(resources.GetObject("lblClearanceID.ShowHelp"))));
            // 
            // TKClearanceLMerrorProvider
            // 
            this.TKClearanceLMerrorProvider.ContainerControl = this;
            // 
            // tabControlClearanceLM
            // 
            this.tabControlClearanceLM.Controls.Add(this.tabPageClearanceLM);
            resources.ApplyResources(this.tabControlClearanceLM, "tabControlClearanceLM");
            this.tabControlClearanceLM.Name = "tabControlClearanceLM";
            this.tabControlClearanceLM.SelectedIndex = 0;
            this.TKClearanceLMhelpProvider.SetShowHelp(this.tabControlClearanceLM, ((bool)(resources.GetObject("tabControlClearanceLM.ShowHelp"))));
            // 
            // tabPageClearanceLM
            // 
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel3);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel2);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanelCLM);
            this.tabPageClearanceLM.Controls.Add(this.gbLandingMatrix);
            resources.ApplyResources(this.tabPageClearanceLM, "tabPageClearanceLM");
            this.tabPageClearanceLM.Name = "tabPageClearanceLM";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.tabPageClearanceLM, ((bool)(resources.GetObject("tabPageClearanceLM.ShowHelp"))));
            this.tabPageClearanceLM.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelCLM
            // 
            resources.ApplyResources(this.tableLayoutPanelCLM, "tableLayoutPanelCLM");
            this.tableLayoutPanelCLM.Controls.Add(this.selectionControlClearanceName, 1, 1);
            this.tableLayoutPanelCLM.Controls.Add(this.lblElevatorSystemID, 0, 0);
            this.tableLayoutPanelCLM.Controls.Add(this.lblClearanceID, 0, 1);
            this.tableLayoutPanelCLM.Controls.Add(this.txtElevatorSystemID, 1, 0);
            this.tableLayoutPanelCLM.Name = "tableLayoutPanelCLM";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.tableLayoutPanelCLM, ((bool)(resources.GetObject("tableLayoutPanelCLM.ShowHelp"))));
            // 
            // selectionControlClearanceName
            // 
            resources.ApplyResources(this.selectionControlClearanceName, "selectionControlClearanceName");
            this.selectionControlClearanceName.ClientComp = null;
            this.selectionControlClearanceName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.TKClearanceLMbindingSource, "ClearanceName", true));
            this.selectionControlClearanceName.DisableNewOption = false;
            this.selectionControlClearanceName.EnableGroupToolbar = true;
            this.selectionControlClearanceName.GlobalOnlyOverride = false;
            this.selectionControlClearanceName.GroupsEnabled = false;
            this.selectionControlClearanceName.Info = null;
            this.selectionControlClearanceName.Name = "selectionControlClearanceName";
            this.selectionControlClearanceName.ObjectCountThreshold = 2500;
            this.selectionControlClearanceName.ObjectsEnabled = true;
            this.selectionControlClearanceName.ReadOnly = false;
            this.selectionControlClearanceName.SelectionColumns = null;
            this.TKClearanceLMhelpProvider.SetShowHelp(this.selectionControlClearanceName, ((bool)(resources.GetObject("selectionControlClearanceName.ShowHelp"))));
            this.selectionControlClearanceName.StaticDisplayList = null;
            this.selectionControlClearanceName.ValidPropertyList = new string[0];
            this.selectionControlClearanceName.WhereClause = "Template=0";
            // 
            // gbLandingMatrix
            // 
            this.gbLandingMatrix.Controls.Add(this.dataGridViewLandingMatrix);
            this.gbLandingMatrix.ExtValue = 0;
            resources.ApplyResources(this.gbLandingMatrix, "gbLandingMatrix");
            this.gbLandingMatrix.Name = "gbLandingMatrix";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.gbLandingMatrix, ((bool)(resources.GetObject("gbLandingMatrix.ShowHelp"))));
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
            this.TKClearanceLMhelpProvider.SetShowHelp(this.dataGridViewLandingMatrix, ((bool)(resources.GetObject("dataGridViewLandingMatrix.ShowHelp"))));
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
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.lblHomeFloor, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.numForFloors, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.tableLayoutPanel2, ((bool)(resources.GetObject("tableLayoutPanel2.ShowHelp"))));
            // 
            // lblHomeFloor
            // 
            this.lblHomeFloor.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHomeFloor.AutoSize = true;
            this.lblHomeFloor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHomeFloor.Location = new System.Drawing.Point(176, 9);
            this.lblHomeFloor.Name = "lblHomeFloor";
            this.lblHomeFloor.Size = new System.Drawing.Size(0, 13);
            this.lblHomeFloor.TabIndex = 30;
            resources.ApplyResources(this.lblHomeFloor, "lblHomeFloor");
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.grbFrontRear, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.tableLayoutPanel3, ((bool)(resources.GetObject("tableLayoutPanel3.ShowHelp"))));
            // 
            // numForFloors
            // 
            this.numForFloors.Anchor = System.Windows.Forms.AnchorStyles.Left;
            resources.ApplyResources(this.numForFloors, "numForFloors");
            this.numForFloors.ControlChanged = true;
            this.numForFloors.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.TKClearanceLMbindingSource, "HomeFloor", true));
            this.numForFloors.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numForFloors.Name = "numForFloors";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.numForFloors, ((bool)(resources.GetObject("numForFloors.ShowHelp"))));
            this.numForFloors.Size = new System.Drawing.Size(42, 20);
            this.numForFloors.TabIndex = 36;
            // 
            // rdBoxRear
            // 
            resources.ApplyResources(this.rdBoxRear, "rdBoxRear");
            this.rdBoxRear.Name = "rdBoxRear";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.rdBoxRear, ((bool)(resources.GetObject("rdBoxRear.ShowHelp"))));
            this.rdBoxRear.UseVisualStyleBackColor = true;
            // 
            // rdBoxFront
            // 
            resources.ApplyResources(this.rdBoxFront, "rdBoxFront");
            this.rdBoxFront.Checked = true;
            this.rdBoxFront.Name = "rdBoxFront";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.rdBoxFront, ((bool)(resources.GetObject("rdBoxFront.ShowHelp"))));
            this.rdBoxFront.TabStop = true;
            this.rdBoxFront.UseVisualStyleBackColor = true;
            // 
            // grbFrontRear
            // 
            resources.ApplyResources(this.grbFrontRear, "grbFrontRear");
            this.grbFrontRear.Controls.Add(this.rdBoxFront);
            this.grbFrontRear.Controls.Add(this.rdBoxRear);
            this.grbFrontRear.Name = "grbFrontRear";
            this.TKClearanceLMhelpProvider.SetShowHelp(this.grbFrontRear, ((bool)(resources.GetObject("grbFrontRear.ShowHelp"))));
            this.grbFrontRear.TabStop = false;
            // 
            // BelreRenClearanceLandingMatrixEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlClearanceLM);
            this.Name = "BelreRenClearanceLandingMatrixEditor";
            this.TKClearanceLMhelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.BelreRenClearanceLandingMatrixEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TKClearanceLMbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TKClearanceLMerrorProvider)).EndInit();
            this.tabControlClearanceLM.ResumeLayout(false);
            this.tabPageClearanceLM.ResumeLayout(false);
            this.tableLayoutPanelCLM.ResumeLayout(false);
            this.tableLayoutPanelCLM.PerformLayout();
            this.gbLandingMatrix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numForFloors)).EndInit();
            this.grbFrontRear.ResumeLayout(false);
            this.grbFrontRear.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
        #region Designer Fields

        /// <summary>
        /// Created in InitializeComponent and passed to the binding source, tooltip and error
        /// provider, so Dispose frees them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtElevatorSystemID;
        private System.Windows.Forms.Label lblElevatorSystemID;
        private System.Windows.Forms.Label lblClearanceID;
        private System.Windows.Forms.BindingSource TKClearanceLMbindingSource;
        private System.Windows.Forms.ToolTip TKClearanceLMtoolTip;
        private System.Windows.Forms.ErrorProvider TKClearanceLMerrorProvider;
        private System.Windows.Forms.HelpProvider TKClearanceLMhelpProvider;
        private System.Windows.Forms.TabControl tabControlClearanceLM;
        private System.Windows.Forms.TabPage tabPageClearanceLM;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewLandingMatrix;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix7;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix8;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox gbLandingMatrix;
        /// <summary>
        /// Bound to ClearanceName, lists only objects matching "Template=0", and is the control
        /// ValidateClearance marks with an error.
        /// </summary>
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlClearanceName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCLM;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblHomeFloor;
        /// <summary>
        /// Bound to HomeFloor and limited to 0 through 128 by the designer minimum and
        /// InitializeControls' maximum.
        /// </summary>
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown numForFloors;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox grbFrontRear;
        #endregion
        #region RadioButton

        /// <summary>
        /// Starts checked in the designer; InitializeControls checks it or rdBoxRear from
        /// HomeFloorSide, and Saving maps the checked button back to FloorSide.
        /// </summary>
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton rdBoxFront;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton rdBoxRear;
        #endregion
    }
}
