/*
 * Lets the user edit a record's landing matrix as a 32×8 grid of check boxes backed by a 32-byte
 * bit array. On load, SetLandingMatrixValues fills the array from the record, or with all bits set
 * when the record has none. CreateDataGrid then draws each bit as a cell, checked when the bit is
 * clear. Each click toggles a cell and clears or sets the matching bit. Saving writes the array
 * back to the record, and only once it has been loaded.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Elevator.Helper;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    public partial class BelreRenDefaultLandingMatrixEditor : System.Windows.Forms.UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        public BelreRenDefaultLandingMatrixEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Static, so every instance of the editor logs its caught exceptions through this one
        /// logger.
        /// </summary>
        internal static ErrorLogger _errorHandler = new ErrorLogger(true);

        public static readonly TraceSwitch _drateNexDefLMClientTraceSwitch = new TraceSwitch("BelreRenDefaultLandingMatrix Integration", "BelreRen ES Default LandingMatrix Integration Trace switch");

        /// <summary>
        /// 256 bits, one per landing: bits 0–127 (bytes 0–15) are front floors 1–128 and bits
        /// 128–255 (bytes 16–31) are rear floors 1–128. Floor n uses bit (n-1)%8 of its byte.
        /// SetLandingMatrixValues may replace this array with the record's own array.
        /// </summary>
        byte[] LandingMatrix = new byte[32];

        /// <summary>
        /// True once LandingMatrix holds the record's values, so saving cannot write an unloaded array.
        /// </summary>
        bool _landingMatrixLoaded;

        private LanlaVelDefaultLandingMatrix _lanlaVelDefaultLandingMatrix;
        /// <summary>
        /// Gets or sets the BelreRenESDefaultLandingMatrix
        /// </summary>
        public LanlaVelDefaultLandingMatrix TKCCUREDefaultLandingMatrix
        {
            get { return _lanlaVelDefaultLandingMatrix; }
            set { _lanlaVelDefaultLandingMatrix = value; }
        }

        #region IClientComponentControlBuilder Members

        /// <summary>
        /// Builds a new settings object on each read. EnabledCheckBoxEnabled is false here, and
        /// InitializeControls also hides the host's enabled check box.
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                return new ClientComponentFormBehavior()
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

        public System.Windows.Forms.BindingSource ComponentBindingSource
        {
            get { return TKDefaultLMbindingSource; }
        }

        public ErrorProvider ComponentErrorProvider
        {
            get { return TKDefaultLMerrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return TKDefaultLMhelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return TKDefaultLMtoolTip; }
        }

        public LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceObject DataObject
        {
            get
            {
                return _lanlaVelDefaultLandingMatrix;
            }
            set
            {
                // The `as` cast leaves the field null when the object is of another type, while
                // the binding source still receives the uncast value.
                _lanlaVelDefaultLandingMatrix = value as LanlaVelDefaultLandingMatrix;
                this.TKDefaultLMbindingSource.DataSource = value;

            }
        }

        public string HelpKeyWord
        {
            get { return "Chapter4/TK_Default_Landing_DB.htm"; }
        }

        public string HelpNameSpace
        {
            get { return @"help\TK.chm"; }
        }

        #endregion

        #region IClientComponentControlEvents Members

        public void Canceled(object sender, EventArgs args)
        {
            Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenDefaultLandingMatrixEditor.Canceled()"));
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
            Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenDefaultLandingMatrixEditor.Saved()"));
        }

        /// <summary>
        /// Runs before the record is saved; it only copies the edited bit array into
        /// LandingMatrixValues.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            try
            {
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenESEditor.Saving()"));
                // Assigns the edited array to the record before it is saved, if it was loaded; an
                // exception here is logged and not rethrown.
                if (_landingMatrixLoaded)
                    _lanlaVelDefaultLandingMatrix.LandingMatrixValues = LandingMatrix;
            }
            catch (Exception ex)
            {
                string errorMsg = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenDefaultLandingMatrixEditor.Saving().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMsg, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, errorMsg);
            }
        }

        #endregion

        /// <summary>
        /// Exceptions that reach here are logged and swallowed, so the control still shows after a
        /// failed initialisation.
        /// </summary>
        private void BelreRenDefaultLandingMatrixEditor_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeControls();
            }
            catch (Exception ex)
            {
                string errorMsg = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenDefaultLandingMatrixEditor.BelreRenDefaultLandingMatrixEdito_Load().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMsg, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, errorMsg);
            }
        }

        /// <summary>
        /// Builds and fills the grid first and localises the labels after, so a failure in loading
        /// or grid building skips the label and check-box changes.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, string.Format(CultureInfo.InvariantCulture, "Enter: BelreRenDefaultLandingMatrixEditor.InitializeControls()"));

                CreateDataGrid();

                // Looks the host form's check box up by name. A missing parent form or control
                // throws and lands in the catch below.
                ParentForm.Controls["enabledCheckBox"].Visible = false;
                gbLandingMatrix.Text = Properties.Resources.TK_LandingMatrix;
                tabPageDefaultLM.Text = Properties.Resources.TK_TAB_General;
            }
            catch (Exception ex)
            {
                // When the array never loaded, the grid is disabled so the user cannot edit values
                // that Saving would then ignore.
                dataGridViewLandingMatrix.Enabled = _landingMatrixLoaded;
                string errorMsg = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenDefaultLandingMatrixEditor.InitializeControls().  Exception Details: {0}", ex.Message);
                _errorHandler.WriteLogEntry(errorMsg, EventLogEntryType.Error);
                Trace.WriteLine(_drateNexDefLMClientTraceSwitch.TraceVerbose, errorMsg);
            }
        }

        /// <summary>
        /// Loads the bit array, then adds eight columns and 32 rows and sets each cell from its
        /// bit. It must run only once per control, since each call adds the columns, rows and
        /// DataError handler again.
        /// </summary>
        private void CreateDataGrid()
        {
            SetLandingMatrixValues(); // Loads the LandingMatrix byte array with the information from the Default LM.

            // Handling DataError replaces the grid's default error dialog when a cell value cannot
            // be formatted or committed.
            this.dataGridViewLandingMatrix.DataError += new DataGridViewDataErrorEventHandler(dataGridViewLandingMatrix_DataError);

            
            // Set Column Style
            DataGridViewCellStyle columnCellStyle = new DataGridViewCellStyle();
            columnCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            columnCellStyle.BackColor = System.Drawing.SystemColors.Control;
            // Same font as the designer's default cell style: 8.25 pt with GdiCharSet 134.
            columnCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnCellStyle.Format = "N0";
            columnCellStyle.NullValue = null;
            columnCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnCellStyle.WrapMode = DataGridViewTriState.NotSet;

            // Create Columns 1-4
            for (int i = 0; i < 4; i++)
            {
                DataGridViewCheckBoxTextColumn column = new DataGridViewCheckBoxTextColumn();
                column.ReadOnly = false;
                // Columns one to seven are 50 pixels wide; the eighth, added below, is 60.
                column.Width = 50;
                column.DefaultCellStyle = columnCellStyle;

                // Add the column to the datagridviewlandingmatrix control.
                this.dataGridViewLandingMatrix.Columns.Add(column);
            }
            // Create Columns 5-7
            for (int i = 4; i < 7; i++)
            {
                DataGridViewCheckBoxTextColumn column = new DataGridViewCheckBoxTextColumn();
                column.ReadOnly = false;
                column.Width = 50;
                column.DefaultCellStyle = columnCellStyle;

                // Add the column to the datagridviewlandingmatrix control.
                this.dataGridViewLandingMatrix.Columns.Add(column);
            }

            // Create Column 8
            DataGridViewCheckBoxTextColumn KeyColumn = new DataGridViewCheckBoxTextColumn();
            KeyColumn.ReadOnly = false;
            KeyColumn.Width = 60;
            KeyColumn.DefaultCellStyle = columnCellStyle;

            // Add the column to the datagridviewlandingmatrix
            this.dataGridViewLandingMatrix.Columns.Add(KeyColumn);
            
            // add the correct number of rows
            this.dataGridViewLandingMatrix.Rows.Add(32);


            // Populate the Landing Matrix grid with the appropriate data.
            // Rows 1-16 hold the front landings, rows 17-32 the rear landings.

            // Front
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // The tooltip stores the floor number and side, and the click handler parses
                    // it back. Example: row 2, column 3 gives 2*8+3+1 = 20, so "20F".
                    dataGridViewLandingMatrix.Rows[i].Cells[j].ToolTipText = (i * 8 + j + 1).ToString() + "F";
                    // Returns the masked bit, so the value is 0 when the bit is clear and a power
                    // of two when it is set.
                    byte ch = GetLandingMatrix(i * 8 + j + 1, false);
                    // A checked box means the bit is clear. With the all-255 default, every box
                    // starts unchecked.
                    dataGridViewLandingMatrix.Rows[i].Cells[j].Value = !Convert.ToBoolean(ch);
                }
            }
            // Rear
            for (int i = 16; i < 32; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Rear rows restart floor numbering at 1. Example: row 17, column 0 gives
                    // (17-16)*8+0+1 = 9, so "9R", which is bit 136 (byte 17, bit 0).
                    dataGridViewLandingMatrix.Rows[i].Cells[j].ToolTipText = ((i - 16) * 8 + j + 1).ToString() + "R";
                    byte bh = GetLandingMatrix((i - 16) * 8 + j + 1, true);
                    dataGridViewLandingMatrix.Rows[i].Cells[j].Value = !Convert.ToBoolean(bh);
                }
            }
        }

        /// <summary>
        /// Cancelling keeps the grid from committing the value that raised the error.
        /// </summary>
        private void dataGridViewLandingMatrix_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        private void dataGridViewLandingMatrix_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            System.Windows.Forms.DataGridView datagridview = sender as System.Windows.Forms.DataGridView;

            // Clicks whose current cell is not a check-box-text cell are ignored. The sender is
            // assumed to be a DataGridView.
            if ((datagridview.CurrentCell.GetType() != typeof(DataGridViewCheckBoxTextCell)))
                return;

            // Header clicks report an index of -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            DataGridViewCheckBoxTextCell cell = new DataGridViewCheckBoxTextCell();
            cell = (DataGridViewCheckBoxTextCell)datagridview.Rows[e.RowIndex].Cells[e.ColumnIndex];

            // A cell without a value is treated as unchecked, so this click checks it.
            if (cell.Value == null)
            {
                cell.Value = false;
            }

            // The toggle is done by hand on the bool's "True"/"False" text; any other value falls
            // through unchanged.
            switch (cell.Value.ToString())
            {
                // If checked, changes to unchecked.
                case "True":
                    cell.Value = false;
                    break;
                // If unchecked, change to checked.
                case "False":
                    cell.Value = true;
                    break;
            }

            // Determine Front/Rear
            string floorNumberString = cell.ToolTipText;
         
            // Mirrors the display rule: a box that is now checked clears its bit, and an unchecked
            // box sets it.
            if (Convert.ToBoolean(cell.Value))
            {
                if (floorNumberString.Contains('F'))
                {
                    // Strips the side letter from the tooltip to get the floor, e.g. "12F" becomes
                    // floor 12.
                    ResetLandingMatrix(Convert.ToInt32(floorNumberString.Replace("F", "")), false);
                }
                else if (floorNumberString.Contains('R'))
                {
                    ResetLandingMatrix(Convert.ToInt32(floorNumberString.Replace("R", "")), true);
                }
            }
            else
            {
                if (floorNumberString.Contains('F'))
                {
                    SetLandingMatrix(Convert.ToInt32(floorNumberString.Replace("F", "")), false);
                }
                else if (floorNumberString.Contains('R'))
                {
                    SetLandingMatrix(Convert.ToInt32(floorNumberString.Replace("R", "")), true);
                }
            }
       
        }

        /// <summary>
        /// A stored array is re-read from the server by GUID so the editor starts from the
        /// persisted values. If that lookup finds nothing, the in-memory record's array is used.
        /// With no stored array, every bit is set.
        /// </summary>
        private void SetLandingMatrixValues()
        {
            try
            {
                if (_lanlaVelDefaultLandingMatrix.LandingMatrixValues != null)
                {
                    Guid _GUID = _lanlaVelDefaultLandingMatrix.GUID;

                    // A FindObject query on the record's GUID; the result is cast with `as`, so
                    // any other type also takes the fallback branch.
                    BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelDefaultLandingMatrix _LMRetreive = ClientServerConnection.Instance.FindObject(typeof(BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelDefaultLandingMatrix), "GUID = ?", _GUID) as BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelDefaultLandingMatrix;
                    if (_LMRetreive != null)
                    {
                        LandingMatrix = (byte[])_LMRetreive.LandingMatrixValues;
                    }
                    else
                    {
                        LandingMatrix = (byte[])_lanlaVelDefaultLandingMatrix.LandingMatrixValues;
                    }
                }
                else
                {
                    // 255 sets all eight bits in each of the 32 bytes, so every landing shows
                    // unchecked.
                    for (int i = 0; i < 32; i++)
                        LandingMatrix[i] = 255;
                }
                // Reached only when no exception occurred; Saving and the grid's Enabled state
                // both depend on this flag.
                _landingMatrixLoaded = true;
            }
            catch (DataServiceException ex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // Rethrows to InitializeControls, whose catch disables the grid because the loaded
                // flag is still false.
                throw ex;
            }
        }

        /// <summary>
        /// Sets the landing's bit. Example: front floor 10 gives index 9, byte 9/8 = 1, mask
        /// 1&lt;&lt;(9%8) = 2. floor_number is expected in 1–128, as the grid tooltips produce.
        /// </summary>
        private void SetLandingMatrix(int floor_number, bool isRear)
        {
            LandingMatrix[((floor_number - 1) + (isRear ? 128 : 0)) / 8] |= Convert.ToByte(1 << ((floor_number - 1) % 8));
        }

        /// <summary>
        /// Clears the landing's bit. Example: rear floor 3 gives byte (2+128)/8 = 16, and
        /// ~(1&lt;&lt;2) clears bit 2 while keeping the other seven.
        /// </summary>
        private void ResetLandingMatrix(int floor_number, bool isRear)
        {
            LandingMatrix[((floor_number - 1) + (isRear ? 128 : 0)) / 8] &= (byte)~(1 << ((floor_number - 1) % 8));
         
        }

        /// <summary>
        /// Reads the landing's bit with the same index rule. Example: front floor 8 reads byte 0
        /// with mask 1&lt;&lt;7, returning 128 when the bit is set and 0 otherwise.
        /// </summary>
        private byte GetLandingMatrix(int floor_number, bool isRear)
        {
            return (byte) (LandingMatrix[((floor_number - 1) + (isRear ? 128 : 0)) / 8] & Convert.ToByte(1 << ((floor_number - 1) % 8)));
            
        }
    }
}
