/*
 * Runs a small dialog for editing a list of lift numbers, each a whole number from 1 to 200. The
 * constructor fills the grid from the keys of a previously saved dictionary, and the Add and
 * Remove toolbar buttons change its rows. Typing in a cell is limited to digits, and each cell is
 * range-checked when the operator leaves it. OK checks every row again, rebuilds LiftsCollection
 * from the grid and closes the form, so the caller reads LiftsCollection afterwards. The editing
 * and validation handlers are attached in the Load handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

namespace BRAVEBEX.Enterprise.Client.Veldadex.GridView
{
    public partial class frmLifts : Form
    {
        /// <summary>
        /// Index of the grid's single column, which holds the lift number.
        /// </summary>
        private const int LIFT = 0;
        /// <summary>
        /// Keys are lift numbers. After OK, every value is CheckState.Checked and duplicate numbers
        /// in the grid collapse into one key.
        /// </summary>
        public Dictionary<int, CheckState> LiftsCollection;

        /// <summary>
        /// InitializeComponent must run before the other two calls, because they use the controls
        /// it creates. A null argument leaves the grid and LiftsCollection empty.
        /// </summary>
        public frmLifts(Dictionary<int, CheckState> prevSavedCollection)
        {
            LiftsCollection = new Dictionary<int, CheckState>();
            InitializeComponent();
            LayoutControl();
            IntializeGrid(prevSavedCollection);
        }


        private void LayoutControl()
        {
            dataGridViewLifts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewLifts.EditMode = DataGridViewEditMode.EditOnEnter;
            Lifts.HeaderText = Properties.Resources.Lifts;          
        }

        /// <summary>
        /// Adds one row per saved key and ignores the stored CheckState values. LiftsCollection is
        /// set to the passed dictionary itself, so removals made before OK change the caller's
        /// dictionary.
        /// </summary>
        private void IntializeGrid(Dictionary<int, CheckState> prevSavedCollection)
        {
            dataGridViewLifts.Rows.Clear();
            if (prevSavedCollection != null)
            {
                foreach (KeyValuePair<int, CheckState> k in prevSavedCollection)
                {
                    int rowIdex = dataGridViewLifts.Rows.Add();
                    DataGridViewCell cellLift = dataGridViewLifts.Rows[rowIdex].Cells[LIFT];
                    if (cellLift != null)
                    {
                        cellLift.Value = k.Key;
                    }
                }
                LiftsCollection = prevSavedCollection;
            }
            // Remove stays disabled while the grid is empty, and the toolbar handlers repeat this
            // check after each change.
            toolStripButtonRemoveCallType.Enabled = dataGridViewLifts.Rows.Count > 0;
        }

        private void dataGridViewLifts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// Suppresses every key that is neither a digit nor a control character. For example, '-'
        /// and 'a' are dropped, while Backspace still works.
        /// </summary>
        void editControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Clears any earlier range error on the row, then attaches the digit filter when the
        /// editing control belongs to the lift column.
        /// </summary>
        private void dataGridViewLifts_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridViewLifts.CurrentRow != null)
            {
                dataGridViewLifts.CurrentRow.ErrorText = string.Empty;
            }
            // Check colum index
            if (dataGridViewLifts.CurrentCell.ColumnIndex == LIFT)
            {
                var tb = e.Control as TextBox;
                if (tb != null)
                {
                    tb.KeyPress += new KeyPressEventHandler(editControl_KeyPress);
                }
            }
        }
  
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// If any row fails validation, the form stays open with that row's error shown. Otherwise
        /// the collection is rebuilt from scratch, so rows removed earlier never reappear.
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            if (ValidateCleanBlankRows())
            {
                int count = dataGridViewLifts.Rows.Count;
                LiftsCollection = new Dictionary<int, CheckState>();
                if (count > 0)
                {
                    // Walks from the last row to the first, so removing a row with a null value
                    // does not shift the indexes still to be visited.
                    do
                    {
                        DataGridViewRow row = dataGridViewLifts.Rows[count - 1];
                        DataGridViewCell cellLift = row.Cells[LIFT];
                        if (cellLift != null)
                        {
                            object lift = cellLift.Value;
                            if (lift != null)
                            {
                                LiftsCollection[Convert.ToInt32(lift)] = CheckState.Checked;
                            }
                            else
                            {
                                dataGridViewLifts.Rows.Remove(row);
                            }
                        }
                        --count;
                    }while (count != 0);
                }
                Close();
            }            
        }

        /// <summary>
        /// These three handlers are attached here rather than in the designer file, so they only
        /// take effect once the form loads.
        /// </summary>
        private void Lifts_Load(object sender, EventArgs e)
        {
            liftOk.Text = Properties.Resources.Lift_Ok;
            groupBoxLifts.Text = Properties.Resources.Lift_SelectLift;
            dataGridViewLifts.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridViewLifts_EditingControlShowing);
            dataGridViewLifts.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridViewLifts_CellFormatting);
            dataGridViewLifts.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridViewLifts_CellValidating);
        }

        private void dataGridViewLifts_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // With no rows there is no current cell to check.
            if (dataGridViewLifts.Rows.Count == 0)
            {
                return;
            }   
            if (dataGridViewLifts.CurrentRow != null)
            {
                dataGridViewLifts.CurrentRow.ErrorText = string.Empty;
            }
            if (dataGridViewLifts.CurrentCell.ColumnIndex == LIFT)
            {
                // Range is 1 to 200. The null and blank tests come first so the parse never
                // sees an empty text. Cancelling keeps the operator in the cell until the value is
                // fixed.
                int liftValue;
                if (e.FormattedValue == null || string.IsNullOrWhiteSpace(e.FormattedValue.ToString()) || !int.TryParse(e.FormattedValue.ToString(), out liftValue) || liftValue > 200 || liftValue <= 0)
                {
                    dataGridViewLifts.Rows[e.RowIndex].ErrorText = Properties.Resources.Veldadex_LiftsRange;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Scans from the bottom row up and stops at the first row that is blank, zero, negative or
        /// above 200. That row gets the range error text and the method returns false. An empty
        /// grid passes.
        /// </summary>
        private bool ValidateCleanBlankRows()
        {
            var result = true;
            if(dataGridViewLifts.Rows.Count == 0)
            {
                return result;
            }   
            var rows = dataGridViewLifts.Rows;
            var rowCount = rows.Count;
            if (rowCount > 0)
            {
                do
                {
                    var row = rows[rowCount - 1];
                    // A new row added with value 0 fails here, so OK is refused until the operator
                    // enters a real number.
                    if(row.Cells[LIFT].Value == null || string.IsNullOrWhiteSpace(row.Cells[LIFT].Value.ToString()) || Convert.ToInt32(row.Cells[LIFT].Value) > 200 || Convert.ToInt32(row.Cells[LIFT].Value) <= 0)
                    {
                        row.ErrorText = Properties.Resources.Veldadex_LiftsRange;
                        return false;
                    }
                    --rowCount;
                }while (rowCount != 0);
            }
            return result;
        }

        /// <summary>
        /// The new row starts at 0, which is outside the valid range and must be edited before OK
        /// will succeed.
        /// </summary>
        private void toolStripButtonAddCallType_Click(object sender, EventArgs e)
        {
            int rowIndex = dataGridViewLifts.Rows.Add();
            dataGridViewLifts.Rows[rowIndex].Cells[LIFT].Value = 0;
            toolStripButtonRemoveCallType.Enabled = dataGridViewLifts.Rows.Count > 0;
        }

        /// <summary>
        /// Each selected row's number is removed from LiftsCollection at once, not only when OK is
        /// pressed. OK then rebuilds the collection from the remaining rows anyway.
        /// </summary>
        private void toolStripButtonRemoveCallType_Click(object sender, EventArgs e)
        {
            if (dataGridViewLifts.SelectedRows.Count == 0)
            {
                return;
            }
            foreach (DataGridViewRow row in dataGridViewLifts.SelectedRows)
            {
                object lift = row.Cells[LIFT].Value;
                if (LiftsCollection.ContainsKey(Convert.ToInt32(lift)))
                {
                    LiftsCollection.Remove(Convert.ToInt32(lift));
                }
                dataGridViewLifts.Rows.Remove(row);
            }
            toolStripButtonRemoveCallType.Enabled = dataGridViewLifts.Rows.Count > 0;
        }

        private void dataGridViewLifts_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
