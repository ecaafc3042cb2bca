/*
 * Edits a default landing matrix that keeps one bit per floor, for front and rear separately, in
 * two 32-byte arrays. The grids cover floors 0 to 127 and -1 to -128. On Load,
 * SetLandingMatrixValues fills the arrays from the stored object found by GUID. CreateDataGrid
 * then builds two 32-by-8 checkbox grids whose cells show those bits and carry their floor number
 * as tooltip text. A cell click flips the cell and sets or clears the matching bit through that
 * tooltip number. Saving joins front then rear into one 64-byte array on the data object, unless
 * loading failed, which also disables the grids.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Diagnostics;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;

namespace BRAVEBEX.Enterprise.Client.OTIS
{
    ///<summary>
    /// Editor class for the OTIS-DefaultLandingMatric Component
    ///</summary>
    public partial class OTISDefaultLandingMatrixEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Shared by every instance of the editor; each catch block in the class writes its message
        /// here as an error entry.
        /// </summary>
        internal static ErrorLogger ErrorHandler = new ErrorLogger(true);
        /// <summary>
        /// Set through DataObject or OtisccureDefaultLandingMatrix. SetLandingMatrixValues reads it
        /// at load, and Saving writes the combined array back into it. If it is still null at load,
        /// loading counts as failed.
        /// </summary>
        OTISCCUREDefaultLandingMatrix otisccureDefaultLandingMatrix;

        /// <summary>
        /// getter and setter for OTISCCUREDefaultLandingMatrix
        /// </summary>
        public OTISCCUREDefaultLandingMatrix OtisccureDefaultLandingMatrix
        {
            get { return otisccureDefaultLandingMatrix; }
            // Setting this property changes only the typed field and leaves the binding source
            // untouched, unlike the DataObject setter.
            set { otisccureDefaultLandingMatrix = value; }
        }

        /// <summary>
        /// Complete Array 
        /// </summary>
        private byte[] completeLandingMatrix = new byte[2];

        /// <summary>
        /// byte Array For FrontDefaultLandingMatrix
        /// </summary>
        private readonly byte[] frontLandingMatrix = new byte[32];

        /// <summary>
        /// byte Array For RearDefaultLandingMatrix
        /// </summary>
        private readonly byte[] rearLandingMatrix = new byte[32];

        /// <summary>
        /// True when the stored values could not be read into the arrays
        /// </summary>
        private bool landingMatrixLoadFailed;

        /// <summary>
        /// Constructor.
        /// </summary>
        public OTISDefaultLandingMatrixEditor()
        {
            // Builds only the designer controls. The grid columns, rows and cell values are added
            // later by CreateDataGrid when Load fires.
            InitializeComponent();
        }


        /// <summary>
        /// getter for client component form behavior class
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new behavior object is built on every read, so changes made to a returned
                // instance are not kept.
                ClientComponentFormBehavior behavior = new ClientComponentFormBehavior();
                behavior.ShowDefaultControls = true;
                behavior.ShowToolBar = true;
                behavior.ShowSaveAndNew = false;
                behavior.PartitionEnabled = false;
                behavior.Sizable = false;
                behavior.ShowCreateCopy = false;
                // The parent form's enabled checkbox is also hidden, in InitializeControls.
                behavior.EnabledCheckBoxEnabled = false;
                return behavior;
            }
        }

        /// <summary>
        /// getter for Binding source
        /// </summary>
        public BindingSource ComponentBindingSource
        {
            get { return OTISDefaultLMbindingSource; }
        }

        /// <summary>
        /// getter for errorprovider 
        /// </summary>
        public ErrorProvider ComponentErrorProvider
        {
            get { return OTISDefaultLMerrorProvider; }
        }

        /// <summary>
        /// getter for Helpprovider
        /// </summary>
        public HelpProvider ComponentHelpProvider
        {
            get { return OTISDefaultLMhelpProvider; }
        }

        /// <summary>
        /// getter for Tooltip
        /// </summary>
        public ToolTip ComponentToolTip
        {
            get { return OTISDefaultLMtoolTip; }
        }

        /// <summary>
        /// getter  and setter for OTISCCUREDefaultLandingMatrix
        /// </summary>
        public IDataServiceObject DataObject
        {
            get { return otisccureDefaultLandingMatrix; }
            set
            {
                // The as-cast leaves the typed field null for any other object type, while the
                // binding source still receives the raw value. A null field makes the next load
                // count as failed and disables both grids.
                otisccureDefaultLandingMatrix = value as OTISCCUREDefaultLandingMatrix;
                OTISDefaultLMbindingSource.DataSource = value;
            }
        }

        /// <summary>
        /// help key word
        /// </summary>
        public string HelpKeyWord
        {
            get
            {
                return "OTIS_Default_LandingMatrix_DB.htm";
            }
        }

        /// <summary>
        /// help name space
        /// </summary>
        public string HelpNameSpace
        {
            get
            {
                return "help\\OTIS.chm";
            }
        }

        /// <summary>
        /// Canceled  component control event
        /// </summary>
        /// <param name="sender"> oTISDefaultLandingMatrixEditor</param>
        /// <param name="args"> Arguments</param>
        public void Canceled(object sender, System.EventArgs args)
        {

        }

        /// <summary>
        /// Saved component control event
        /// </summary>
        /// <param name="sender"> oTISDefaultLandingMatrixEditor</param>
        /// <param name="args"> Arguments</param>
        public void Saved(object sender, SaveObjectEventArgs args)
        {

        }

        /// <summary>
        /// Combining first and second arrays
        /// </summary>
        /// <param name="first">first Byte Array</param>
        /// <param name="second">Second Byte Array</param>
        /// <returns></returns>
        public static byte[] Combine(byte[] first, byte[] second)
        {
            // The result always has first.Length + second.Length bytes, with first at offset 0 and
            // second right after it. For the two 32-byte halves this gives 64 bytes with rear
            // starting at index 32, the layout SetLandingMatrixValues reads back. A null argument
            // throws on its Length.
            var ret = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, ret, 0, first.Length);
            Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
            return ret;
        }
        /// <summary>
        /// Saving component control event
        /// </summary>
        /// <param name="sender"> oTISDefaultLandingMatrixEditor</param>
        /// <param name="args"> Arguments</param>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Any exception here, such as one from a null data object, is logged and not rethrown,
            // so the caller is not told of it.
            try
            {
                // If the stored values could not be read, the object keeps the values it has.
                if (landingMatrixLoadFailed)
                    return;
                //Combining Front and Rear Arrays
                completeLandingMatrix = Combine(frontLandingMatrix, rearLandingMatrix);
                // A new 64-byte array is assigned on every save, so the object never shares
                // storage with the front or rear fields.
                otisccureDefaultLandingMatrix.LandingMatrixValues = completeLandingMatrix;
            }
            catch (Exception err)
            {
                var ExceptionDetails = String.Format(CultureInfo.InvariantCulture, "Exception: OTISDefaultLandingMatrixEditor.Saving().  Exception Details: {0}", err.Message);
                ErrorHandler.WriteLogEntry(ExceptionDetails, EventLogEntryType.Error);
            }
        }

        ///<summary>
        ///OTIS LendingMatrix Editor load functionality
        ///</summary>
        ///<param name="sender"> OTISDefaultLandingMatrixEditor</param>
        ///<param name="e">Event Arguments</param>
        private void OTISDefaultLandingMatrixEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Load is where the grids are built, so DataObject must already be set by then;
                // errors are only logged.
                InitializeControls();
            }
            catch (Exception err)
            {
                var ExceptionDetails = String.Format(CultureInfo.InvariantCulture, "Exception: OTISDefaultLandingMatrixEditor.BelreRenDefaultLandingMatrixEdito_Load().  Exception Details: {0}", err.Message);
                ErrorHandler.WriteLogEntry(ExceptionDetails, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// To Initialize Controls
        /// </summary>
        private void InitializeControls()
        {
            // The steps share one try block. If CreateDataGrid throws, the enabled checkbox stays
            // visible and both captions keep their designer text.
            try
            {
                //Call CreateDataGrid() for Showig Front and Rear Grids.
                CreateDataGrid();
                //Hiding Enabled Checkbox
                if (ParentForm != null)
                {
                    // The string indexer looks only among the form's direct child controls and
                    // returns null when none has that name. That null throws here, and the two
                    // caption lines below are skipped.
                    ParentForm.Controls["enabledCheckBox"].Visible = false;
                }
                gbLandingMatrix.Text = BRAVEBEX.Enterprise.Client.OTIS.Properties.Resources.OTIS_LandingMatrix;
                // Only the front tab caption is replaced; the rear tab keeps the text applied from
                // the designer resources.
                tabPageDefaultLM.Text = BRAVEBEX.Enterprise.Client.OTIS.Properties.Resources.OTIS_TAB_Front;
            }
            catch (Exception err)
            {
                var ExceptionDetails = String.Format(CultureInfo.InvariantCulture, "Exception: OTISDefaultLandingMatrixEditor.InitializeControls().  Exception Details: {0}", err.Message);
                ErrorHandler.WriteLogEntry(ExceptionDetails, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Method for Creating DataGrid
        /// </summary>
        private void CreateDataGrid()
        {
            //Set the LandingMatrixValues for Front and Rear
            SetLandingMatrixValues();
            // The handlers are attached here rather than in the designer. Running this method a
            // second time would attach them twice and add a second set of eight columns.
            dataGridViewLandingMatrix.DataError += dataGridViewLandingMatrix_DataError;
            dataGridDLMRear.DataError += dataGridDLMRear_DataError;

            // Two equal styles are built, one per grid, so all columns of a grid share one style
            // object. WrapMode NotSet here differs from the designer's default cell style, which
            // wraps.
            var columnCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.TopLeft,
                BackColor = SystemColors.Control,
                Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))),
                ForeColor = SystemColors.WindowText,
                Format = "N0",
                NullValue = null,
                SelectionBackColor = SystemColors.Highlight,
                SelectionForeColor = SystemColors.HighlightText,
                WrapMode = DataGridViewTriState.NotSet
            };

            var columnCellStyle1 = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.TopLeft,
                BackColor = SystemColors.Control,
                Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))),
                ForeColor = SystemColors.WindowText,
                Format = "N0",
                NullValue = null,
                SelectionBackColor = SystemColors.Highlight,
                SelectionForeColor = SystemColors.HighlightText,
                WrapMode = DataGridViewTriState.NotSet

            };

            // Eight columns per grid, one per bit of a byte. The click handlers act only on cells
            // of the DataGridViewCheckBoxTextCell type these columns hold.
            var frontLandingMatrixColumn1 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle };
            var frontLandingMatrixColumn2 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle };
            var frontLandingMatrixColumn3 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle };
            var frontLandingMatrixColumn4 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle };
            var frontLandingMatrixColumn5 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle };
            var frontLandingMatrixColumn6 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle };
            var frontLandingMatrixColumn7 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle };
            var frontLandingMatrixColumn8 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle };

            var rearLandingMatrixColumn1 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle1 };
            var rearLandingMatrixColumn2 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle1 };
            var rearLandingMatrixColumn3 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle1 };
            var rearLandingMatrixColumn4 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle1 };
            var rearLandingMatrixColumn5 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle1 };
            var rearLandingMatrixColumn6 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle1 };
            var rearLandingMatrixColumn7 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle1 };
            var rearLandingMatrixColumn8 = new DataGridViewCheckBoxTextColumn { ReadOnly = false, Width = 59, DefaultCellStyle = columnCellStyle1 };

            dataGridViewLandingMatrix.Columns.Add(frontLandingMatrixColumn1);
            dataGridViewLandingMatrix.Columns.Add(frontLandingMatrixColumn2);
            dataGridViewLandingMatrix.Columns.Add(frontLandingMatrixColumn3);
            dataGridViewLandingMatrix.Columns.Add(frontLandingMatrixColumn4);
            dataGridViewLandingMatrix.Columns.Add(frontLandingMatrixColumn5);
            dataGridViewLandingMatrix.Columns.Add(frontLandingMatrixColumn6);
            dataGridViewLandingMatrix.Columns.Add(frontLandingMatrixColumn7);
            dataGridViewLandingMatrix.Columns.Add(frontLandingMatrixColumn8);

            dataGridDLMRear.Columns.Add(rearLandingMatrixColumn1);
            dataGridDLMRear.Columns.Add(rearLandingMatrixColumn2);
            dataGridDLMRear.Columns.Add(rearLandingMatrixColumn3);
            dataGridDLMRear.Columns.Add(rearLandingMatrixColumn4);
            dataGridDLMRear.Columns.Add(rearLandingMatrixColumn5);
            dataGridDLMRear.Columns.Add(rearLandingMatrixColumn6);
            dataGridDLMRear.Columns.Add(rearLandingMatrixColumn7);
            dataGridDLMRear.Columns.Add(rearLandingMatrixColumn8);

            // 32 rows per grid, one per byte of its 32-byte array. Row j shows byte j, and column
            // k shows bit 7 - k, so the leftmost column is the byte's high bit.
            dataGridViewLandingMatrix.Rows.Add(32);
            dataGridDLMRear.Rows.Add(32);

            // Rows 0 to 15 hold floors 0 to 127, and cell (j, k) is floor j*8 + 7 - k. In row 1
            // that puts floor 8 in column 7 and floor 15 in column 0, which GetLandingMatrix reads
            // from byte 1, bits 0 and 7.
            for (var j = 0; j < 16; j++)
            {
                for (var k = 7; k >= 0; k--)
                {
                    // The tooltip holds the floor number as plain digits, and the click handlers
                    // parse it back to pick the bit. Changing this text therefore changes which
                    // bit a click edits.
                    dataGridViewLandingMatrix.Rows[j].Cells[k].ToolTipText = (j * 8 + 7 - k).ToString(CultureInfo.InvariantCulture);
                    var val = GetLandingMatrix(j * 8 + 7 - k, false, false);
                    // Convert.ToBoolean treats any non-zero masked byte as true, so the cell is
                    // checked whenever the bit is set, whatever its position.
                    dataGridViewLandingMatrix.Rows[j].Cells[k].Value = Convert.ToBoolean(val);

                    dataGridDLMRear.Rows[j].Cells[k].ToolTipText = (j * 8 + 7 - k).ToString(CultureInfo.InvariantCulture);
                    var val1 = GetLandingMatrix(j * 8 + 7 - k, false, true);
                    dataGridDLMRear.Rows[j].Cells[k].Value = Convert.ToBoolean(val1);
                }
            }
            // Rows 16 to 31 hold floors -128 to -1. i counts down from 16 while j counts up, and
            // cell (j, k) is floor -(i*8 - (7 - k)). Row 16 therefore runs from -121 in column 0
            // to -128 in column 7, and row 31 from -1 to -8.
            var i = 16;
            for (var j = 16; j < 32; j++)
            {
                for (var k = 7; k >= 0; k--)
                {
                    // The leading minus sign is what the click handlers test to choose the
                    // negative-floor branch; they pass the number on without the sign.
                    dataGridViewLandingMatrix.Rows[j].Cells[k].ToolTipText = "-" + (i * 8 - (7 - k)).ToString(CultureInfo.InvariantCulture);
                    var val = GetLandingMatrix(i * 8 - (7 - k), true, false);
                    // For example, row 31, column 0 is floor 1 with negativefloor true.
                    // GetLandingMatrix reads it from byte 31, bit 7, so the lower rows keep the
                    // same row-is-byte, column-k-is-bit-7-k layout as the upper rows.
                    dataGridViewLandingMatrix.Rows[j].Cells[k].Value = Convert.ToBoolean(val);

                    dataGridDLMRear.Rows[j].Cells[k].ToolTipText = "-" + (i * 8 - (7 - k)).ToString(CultureInfo.InvariantCulture);
                    var val1 = GetLandingMatrix(i * 8 - (7 - k), true, true);
                    dataGridDLMRear.Rows[j].Cells[k].Value = Convert.ToBoolean(val1);
                }
                i--;
            }
        }

        /// <summary>
        ///DataError Event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Arguments</param>
        private void dataGridDLMRear_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Every data error of the rear grid is cancelled here; nothing is shown to the user or
            // logged.
            e.Cancel = true;
        }

        ///<summary>
        ///DataError Event
        ///</summary>
        ///<param name="sender"> Object</param>
        ///<param name="e"> Event Arguments</param>
        private void dataGridViewLandingMatrix_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Every data error of the front grid is cancelled here; nothing is shown to the user
            // or logged.
            e.Cancel = true;
        }

        ///<summary>
        ///Event for Front GridCellContent Click
        ///</summary>
        ///<param name="sender"> Object</param>
        ///<param name="e"> Event Arguments</param>
        private void dataGridViewLandingMatrix_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The early return checks the grid's current cell, while the toggle below uses the
            // clicked row and column from e. A sender that is not a DataGridView makes the handler
            // do nothing.
            var landingMatrix = sender as System.Windows.Forms.DataGridView;
            if (landingMatrix != null && landingMatrix.CurrentCell.GetType() != typeof(DataGridViewCheckBoxTextCell))
            {
                return;
            }
            if (landingMatrix != null)
            {
                var curCell = (DataGridViewCheckBoxTextCell)landingMatrix.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // A cell with no value counts as unchecked, so its first click checks it.
                if (curCell.Value == null)
                    curCell.Value = false;

                // The value is flipped by comparing its text. A value whose text is neither True
                // nor False is left as it is, and the set or clear below follows whatever that
                // value converts to.
                switch (curCell.Value.ToString())
                {
                    case "True":
                        curCell.Value = false;
                        break;
                    case "False":
                        curCell.Value = true;
                        break;
                }

                // The floor number comes from the tooltip written by CreateDataGrid, not from the
                // row and column indexes.
                var floorNoTobeSet = curCell.ToolTipText;

                // Checked sets the bit and unchecked clears it, in the front array only. For
                // example, tooltip -3 becomes floor 3 with negativefloor true, and tooltip 12
                // becomes floor 12 with negativefloor false.
                if (Convert.ToBoolean(curCell.Value))
                {
                    if (floorNoTobeSet.Contains('-'))
                    {
                        var valueTobeSet = Convert.ToInt32(floorNoTobeSet.Replace("F", "").Replace("-", ""));
                        SetLandingMatrix(valueTobeSet, true, false);
                    }
                    else
                        SetLandingMatrix(Convert.ToInt32(floorNoTobeSet.Replace("F", "")), false, false);
                }
                else
                {
                    if (floorNoTobeSet.Contains('-'))
                    {
                        var valueTobeReset = Convert.ToInt32(floorNoTobeSet.Replace("F", "").Replace("-", ""));
                        ResetLandingMatrix(valueTobeReset, true, false);
                    }
                    else
                        ResetLandingMatrix(Convert.ToInt32(floorNoTobeSet.Replace("F", "")), false, false);
                }
            }
        }

        /// <summary>
        /// Setting LandingMatrixValues
        /// </summary>
        private void SetLandingMatrixValues()
        {
            // A failure here is logged, the grids are disabled, and saving keeps the object's
            // existing values.
            try
            {
                //To Change LandingMatrix for Edit Mode ( To Display Existing Ones)
                if (otisccureDefaultLandingMatrix.LandingMatrixValues != null)
                {
                    // The bytes shown come from a new lookup of the stored object by GUID, not
                    // from the values on the object that was passed in. If the lookup finds
                    // nothing, both arrays keep their current contents, which are all zero on a
                    // new editor.
                    Guid guid = otisccureDefaultLandingMatrix.GUID;
                    object[] keyvaluepair = new object[] { guid };
                    var DesiredDefaultLandingMatrix = (ClientServerConnection.Instance.FindObject(typeof(OTISCCUREDefaultLandingMatrix), "GUID = ?", keyvaluepair)) as OTISCCUREDefaultLandingMatrix;
                    if (DesiredDefaultLandingMatrix != null)
                    {
                        completeLandingMatrix = (byte[])DesiredDefaultLandingMatrix.LandingMatrixValues;
                        // The stored array must hold at least 64 bytes, with 0..31 front and
                        // 32..63 rear. A shorter one makes Array.Copy throw, and the catch
                        // below handles that.
                        Array.Copy(completeLandingMatrix, frontLandingMatrix, 32);
                        // With a stored array of 32 to 63 bytes, the front copy above succeeds and
                        // only this copy throws. The front half then holds stored bits while the
                        // rear half stays as it was.
                        Array.Copy(completeLandingMatrix, 32, rearLandingMatrix, 0, rearLandingMatrix.Length);
                    }
                }
                else
                {
                    // No stored values means every floor starts unset in both arrays.
                    for (var i = 0; i < 32; i++)
                    {
                        frontLandingMatrix[i] = 0x00;
                        rearLandingMatrix[i] = 0x00;
                    }
                }
            }
            catch (Exception err)
            {
                // This runs before CreateDataGrid adds columns, so the grids are still built with
                // whatever the arrays hold, but they stay disabled.
                OnLandingMatrixLoadFailed(err);
            }
        }

        /// <summary>
        /// Records that the stored values could not be read
        /// </summary>
        /// <param name="err">The exception raised while reading</param>
        private void OnLandingMatrixLoadFailed(Exception err)
        {
            // The shown code never clears this flag, so once it is set, Saving skips writing for
            // the life of this control.
            landingMatrixLoadFailed = true;
            dataGridViewLandingMatrix.Enabled = false;
            dataGridDLMRear.Enabled = false;
            var ExceptionDetails = String.Format(CultureInfo.InvariantCulture, "Exception: OTISDefaultLandingMatrixEditor.SetLandingMatrixValues().  Exception Details: {0}", err.Message);
            ErrorHandler.WriteLogEntry(ExceptionDetails, EventLogEntryType.Error);
        }

        /// <summary>
        /// Marking the Floors which has landing Matrix set
        /// </summary>
        /// <param name="floorNumber"> Floor Number</param>
        /// <param name="negativefloor">If negative floor</param>
        /// <param name="rear"> If Rear</param>
        private void SetLandingMatrix(int floorNumber, bool negativefloor, bool rear)
        {
            // Positive floors map straight to byte floor / 8, bit floor % 8, in the first 16
            // bytes. Negative floors arrive without their sign and fill the last 16 bytes from the
            // end: -1 is byte 31 bit 7, -7 is byte 31 bit 1, and -9 is byte 30 bit 7.
            if (!rear)
            {
                if (!negativefloor)
                {
                    frontLandingMatrix[floorNumber / 8] |= (byte)(1 << (floorNumber % 8));
                }
                else
                {
                    // Multiples of 8 need their own branch because 8 - 0 would give bit 8, outside
                    // a byte. The else branch uses bit 0 instead: -8 is byte 32 - 1 = 31, bit 0,
                    // and -16 is byte 30, bit 0.
                    if (floorNumber % 8 != 0)
                        frontLandingMatrix[31 - (floorNumber / 8)] |= (byte)(1 << (8 - (floorNumber % 8)));
                    else
                        frontLandingMatrix[32 - (floorNumber / 8)] |= (byte)(1 << (floorNumber % 8));
                }
            }
            else
            {
                if (!negativefloor)
                {
                    // The rear branches apply the same mapping to rearLandingMatrix.
                    rearLandingMatrix[floorNumber / 8] |= (byte)(1 << (floorNumber % 8));
                }
                else
                {
                    if (floorNumber % 8 != 0)
                        rearLandingMatrix[31 - (floorNumber / 8)] |= (byte)(1 << (8 - (floorNumber % 8)));
                    else
                        rearLandingMatrix[32 - (floorNumber / 8)] |= (byte)(1 << (floorNumber % 8));
                }
            }
        }


        /// <summary>
        /// Reseting the  Landing Matrix for a floor
        /// </summary>
        /// <param name="floorNumber"> Floor Number</param>
        /// <param name="negativefloor">If negative floor</param>
        /// <param name="rear"> If Rear</param>
        private void ResetLandingMatrix(int floorNumber, bool negativefloor, bool rear)
        {
            // Mirrors SetLandingMatrix: it picks the same byte and bit, then clears the bit by
            // ANDing with its complement, so the other seven floors in that byte are kept.
            // Clearing front floor 10 (byte 1, bit 2) turns 0x05 into 0x01.
            if (!rear)
            {
                if (!negativefloor)
                {
                    frontLandingMatrix[floorNumber / 8] &= (byte)~(1 << (floorNumber % 8));
                }
                else
                {
                    if (floorNumber % 8 != 0)
                        frontLandingMatrix[31 - (floorNumber / 8)] &= (byte)~(1 << (8 - (floorNumber % 8)));
                    else
                        frontLandingMatrix[32 - (floorNumber / 8)] &= (byte)~(1 << (floorNumber % 8));
                }
            }
            else
            {
                if (!negativefloor)
                {
                    rearLandingMatrix[floorNumber / 8] &= (byte)~(1 << (floorNumber % 8));
                }
                else
                {
                    if (floorNumber % 8 != 0)
                        rearLandingMatrix[31 - (floorNumber / 8)] &= (byte)~(1 << (8 - (floorNumber % 8)));
                    else
                        rearLandingMatrix[32 - (floorNumber / 8)] &= (byte)~(1 << (floorNumber % 8));
                }
            }
        }

        /// <summary>
        ///Checking Weather Landing Matrix is set for a floor or NOT
        /// </summary>
        /// <param name="floorNumber"> fLoor Number</param>
        /// <param name="negativefloor">If negative floor</param>
        /// <param name="rear">If rear</param>
        /// <returns> weather set or NOT</returns>
        private byte GetLandingMatrix(int floorNumber, bool negativefloor, bool rear)
        {
            // Returns the masked byte, not 0 or 1. Front floor 10 gives 4 when set and 0 when not,
            // and callers only test for non-zero. The negative-floor ternaries repeat
            // SetLandingMatrix's byte and bit choice, so the two methods must change together.
            byte val;
            if (!rear)
            {
                if (!negativefloor)
                {
                    val = (byte)(frontLandingMatrix[floorNumber / 8] & (byte)(1 << (floorNumber % 8)));
                }
                else
                {
                    val = (byte)(frontLandingMatrix[floorNumber % 8 != 0 ? 31 - (floorNumber / 8) : 32 - (floorNumber / 8)] & (byte)(1 << (floorNumber % 8 != 0 ? 8 - (floorNumber % 8) : floorNumber % 8)));
                }
            }
            else
            {
                if (!negativefloor)
                {
                    val = (byte)(rearLandingMatrix[floorNumber / 8] & (byte)(1 << (floorNumber % 8)));
                }
                else
                {
                    val = (byte)(rearLandingMatrix[floorNumber % 8 != 0 ? 31 - (floorNumber / 8) : 32 - (floorNumber / 8)] & (byte)(1 << (floorNumber % 8 != 0 ? 8 - (floorNumber % 8) : floorNumber % 8)));
                }
            }
            return val;
        }

        ///<summary>
        ///CellContent Click for Rear Grid
        ///</summary>
        ///<param name="sender"> Object</param>
        ///<param name="e"> Event Arguments</param>
        private void dataGridDLMRear_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Takes the same steps as the front handler, but strips R instead of F and passes rear
            // as true, so the edits land in rearLandingMatrix.
            var landingMatrix = sender as System.Windows.Forms.DataGridView;
            if (landingMatrix != null && landingMatrix.CurrentCell.GetType() != typeof(DataGridViewCheckBoxTextCell))
            {
                return;
            }
            if (landingMatrix != null)
            {
                var curCell = (DataGridViewCheckBoxTextCell)landingMatrix.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (curCell.Value == null)
                    curCell.Value = false;

                switch (curCell.Value.ToString())
                {
                    case "True":
                        curCell.Value = false;
                        break;
                    case "False":
                        curCell.Value = true;
                        break;
                }

                var floorNoTobeSet = curCell.ToolTipText;

                // For instance, tooltip -9 sets or clears byte 30, bit 7 of the rear array.
                if (Convert.ToBoolean(curCell.Value))
                {
                    if (floorNoTobeSet.Contains('-'))
                    {
                        var valueTobeSet = Convert.ToInt32(floorNoTobeSet.Replace("R", "").Replace("-", ""));
                        SetLandingMatrix(valueTobeSet, true, true);
                    }
                    else
                        SetLandingMatrix(Convert.ToInt32(floorNoTobeSet.Replace("R", "")), false, true);
                }
                else
                {
                    if (floorNoTobeSet.Contains('-'))
                    {
                        var valueTobeReset = Convert.ToInt32(floorNoTobeSet.Replace("R", "").Replace("-", ""));
                        ResetLandingMatrix(valueTobeReset, true, true);
                    }
                    else
                        ResetLandingMatrix(Convert.ToInt32(floorNoTobeSet.Replace("R", "")), false, true);
                }
            }
        }

        ///<summary>
        ///Validate ICD Version
        ///</summary>
        ///<param name="sender"> Object</param>
        ///<param name="e"> Event Arguments</param>
        private void tabControlDefaultLM_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Index 1 is the rear tab, the second page added to the tab control. If the first ICD
            // heartbeat configuration found has MajorICDVersion 1, a message is shown and the
            // switch is cancelled. Rear bits then cannot be changed here, but they are still saved
            // as loaded. With no configuration found, the tab opens.
            if (e.TabPageIndex == 1)
            {
                // This server lookup runs on every attempt to open the rear tab, not once per
                // load.
                var ICdHeartBeatConfigDetails = (ClientServerConnection.Instance.FindCollection(typeof(OTISCCUREICDHeartBeatConfig), null, null)) as IDataServiceCollection;
                if (ICdHeartBeatConfigDetails != null && (ICdHeartBeatConfigDetails.Count > 0 && ((OTISICDHeartBeatConfiguration)(ICdHeartBeatConfigDetails[0] as OTISCCUREICDHeartBeatConfig)).MajorICDVersion == 1))
                {
                    MessageBox.Show(Properties.Resources.ICDv1Message, Properties.Resources.OTIS_DLM_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                }
            }
        }
    }
}
