/*
 * Shows a list of import status strings as rows of a four-column grid. The caller passes the list
 * to the constructor or assigns StatusList before the form loads. On Load, each string is split on
 * '-' into serial number, user ID, panel account number and status, and added as one row. Cancel
 * closes the form with DialogResult.Cancel, and the form's KeyPress handler discards typed
 * characters that are neither digits nor control characters.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.DalroMexUserImportConfigurationClient
{
    /// <summary>
    /// Defines the <see cref="DalroMexUserImportStatusLogForm" />.
    /// </summary>
    public partial class DalroMexUserImportStatusLogForm : Form
    {
        /// <summary>
        /// Defines the _listofStatusMessage.
        /// </summary>
        private List<string> _listofStatusMessage = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DalroMexUserImportStatusLogForm"/> class.
        /// </summary>
        public DalroMexUserImportStatusLogForm()
        {
            InitializeComponent();
            StatusList.Clear();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DalroMexUserImportStatusLogForm"/> class.
        /// </summary>
        /// <param name="list">The list<see cref="List{string}"/>.</param>
        public DalroMexUserImportStatusLogForm(List<string> list)
        {
            InitializeComponent();
            // This clears the form's own initial empty list before setStatusLog swaps in the
            // caller's list, so the caller's entries are left intact.
            StatusList.Clear();
            setStatusLog(list);
        }

        /// <summary>
        /// Gets or sets the StatusList.
        /// </summary>
        public List<string> StatusList
        {
            get
            {
                return _listofStatusMessage;
            }

            set
            {
                // Only the reference is stored, so changes the caller makes to the same list
                // before Load are what the grid shows.
                _listofStatusMessage = value;
            }
        }

        /// <summary>
        /// The setStatusLog.
        /// </summary>
        /// <param name="list">The list<see cref="List{string}"/>.</param>
        private void setStatusLog(List<string> list)
        {
            StatusList = list;
        }

        /// <summary>
        /// The cancelbutton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void cancelbutton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes a ShowDialog caller receive Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The DalroMexUserImportStatusLogForm_Load.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void DalroMexUserImportStatusLogForm_Load(object sender, EventArgs e)
        {
            // The grid must be unbound before rows are added by hand, since Rows.Add is not
            // allowed on a data-bound grid.
            importstatuslogdatagridview.DataSource = null;
            importstatuslogdatagridview.Rows.Clear();
            // The designer already adds four columns, so this keeps them; setting Name changes
            // each column's lookup key, while the visible headers still come from the designer's
            // HeaderText.
            importstatuslogdatagridview.ColumnCount = 4;
            importstatuslogdatagridview.Columns[0].Name = "Serial No";
            importstatuslogdatagridview.Columns[1].Name = "UserID";
            importstatuslogdatagridview.Columns[2].Name = "Panel Account Number";
            importstatuslogdatagridview.Columns[3].Name = "Import Status";
            // Fill replaces the designer's ColumnHeader sizing, so the four columns share the
            // grid's width.
            importstatuslogdatagridview.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            importstatuslogdatagridview.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            importstatuslogdatagridview.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            importstatuslogdatagridview.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            importstatuslogdatagridview.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (var item in StatusList)
            {
                // For example, "3 - 1002 - 0045 - Success" gives four parts, which trim to "3",
                // "1002", "0045" and "Success". A '-' inside any field adds a part and shifts the
                // later values.
                string[] column = item.Split('-');
                string serialnumber = string.Empty;
                string username = string.Empty;
                string panelaccountnumber = string.Empty;
                string status = string.Empty;
                // String.Split returns at least one element, so this test always passes; an empty
                // string becomes a row with an empty serial number.
                if (column.Length > 0)
                {
                    // One to three parts fill the leading cells and leave the rest empty. More
                    // than four parts match no case, so the row is added with all four cells
                    // empty.
                    switch (column.Length)
                    {
                        case 1:
                            serialnumber = column[0].Trim();
                            break;
                        case 2:
                            serialnumber = column[0].Trim();
                            username = column[1].Trim();
                            break;
                        case 3:
                            serialnumber = column[0].Trim();
                            username = column[1].Trim();
                            panelaccountnumber = column[2].Trim();
                            break;
                        case 4:
                            serialnumber = column[0].Trim();
                            username = column[1].Trim();
                            panelaccountnumber = column[2].Trim();
                            status = column[3].Trim();
                            break;
                    }

                    importstatuslogdatagridview.Rows.Add(serialnumber, username, panelaccountnumber, status);
                }

                // This check runs once per item; with an empty list the loop never runs and the
                // scrollbar setting is left as the designer set it.
                if (importstatuslogdatagridview.Rows.Count > 0)
                {
                    importstatuslogdatagridview.ScrollBars = ScrollBars.Both;
                }
            }
        }

        /// <summary>
        /// The DalroMexUserImportStatusLogForm_FormClosed.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="FormClosedEventArgs"/>.</param>
        private void DalroMexUserImportStatusLogForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// The DalroMexUserImportStatusLogForm_KeyPress.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="KeyPressEventArgs"/>.</param>
        private void DalroMexUserImportStatusLogForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits such as '5' and control characters such as backspace pass through, while a
            // letter such as 'a' is marked handled and dropped.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
