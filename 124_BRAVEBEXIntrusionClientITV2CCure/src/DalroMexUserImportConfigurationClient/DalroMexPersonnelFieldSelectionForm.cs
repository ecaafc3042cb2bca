/*
 * Offers a modal list of twenty-five personnel field names taken from resources, lets the user
 * pick one, and hands the choice back through the public fields dbFieldName and displayName. The
 * caller builds the form, calls FillGrid, shows it, and then reads DialogResult and the two
 * fields. FillGrid may replace a row's shown text with a custom label fetched for the Personnel
 * owner type. When it does, it keeps the resource name in the row's Tag. Both the hiding step in
 * FillGrid and BtnOK_Click read Tag first, so they work on the resource name, not the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.DalroMexUserImportConfigurationClient
{
    /// <summary>
    /// This form is used for selecting the Personnel Fields
    /// </summary>
    public partial class DalroMexPersonnelFieldSelectionForm : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DalroMexPersonnelFieldSelectionForm()
        {
            // The parameterless constructor leaves displayName empty and does not preset
            // DialogResult, unlike the overload below.
            this.InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fieldname"></param>
        public DalroMexPersonnelFieldSelectionForm(string fieldname)
        {
            this.InitializeComponent();
            // The passed name is kept as displayName until OK with a selected row replaces it, so
            // a caller reading it after a cancel gets this same value back.
            this.displayName = fieldname;
            // Presetting Cancel means the form reports Cancel unless BtnOK_Click finds a selected
            // row and sets OK.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Only the first selected row is used; MultiSelect is false in the designer, so at
            // most one row can be selected.
            for (int i = 0; i < dgvPersonnelFields.Rows.Count; i++)
            {
                if (dgvPersonnelFields.Rows[i].Selected)
                {
                    // The display name takes the shown cell text, which may be a custom label;
                    // the field name takes the resource name kept in the row's Tag when relabelled.
                    this.displayName = dgvPersonnelFields.Rows[i].Cells[0].Value.ToString();
                    this.dbFieldName = (dgvPersonnelFields.Rows[i].Tag ?? dgvPersonnelFields.Rows[i].Cells[0].Value).ToString();
                    // With no selected row this line is never reached, and Close leaves the
                    // DialogResult set earlier, which is Cancel from the overloaded constructor.
                    this.DialogResult = DialogResult.OK;
                    break;
                }
            }

            this.Close();
        }

        /// <summary>
        /// Cancel Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Rebuilds the grid on every call. customField1 lists resource field names to hide and
        /// must not be null, since it is enumerated without a check.
        /// </summary>
        public void FillGrid(List<string> customField1, bool isSpecialField = false)
        {
            // Clearing first means a repeated call does not duplicate rows; the column setup below
            // is applied again each time.
            dgvPersonnelFields.Rows.Clear();

            // Column 0 holds the field name and column 1 holds the FieldTextType text, which is
            // the same for every row and also forms the stem of each label key.
            dgvPersonnelFields.ColumnCount = 2;
            dgvPersonnelFields.Columns[0].Name = "PersonnelFields";
            dgvPersonnelFields.Columns[1].Name = "FieldType";
            dgvPersonnelFields.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvPersonnelFields.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvPersonnelFields.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText1, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText2, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText3, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText4, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText5, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText6, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText7, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText8, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText9, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText10, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText11, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText12, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText13, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText14, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText15, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText16, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText17, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText18, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText19, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText20, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText21, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText22, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText23, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText24, Client.ITV2CCureClient.Properties.Resources.FieldTextType});
            dgvPersonnelFields.Rows.Add(new object[]{ Client.ITV2CCureClient.Properties.Resources.FieldText25, Client.ITV2CCureClient.Properties.Resources.FieldTextType});

            // Asks the server for labels whose OwnerClassType is the Personnel class. If the
            // result is null or empty, every row keeps its resource text.
            IDataServiceCollection customLabelCollection = ClientServerConnection.Instance.FindCollection(typeof(CustomerLabels), "OwnerClassType = ?", new object[] {"LanneDex.NextGen.Common.SecurityObjects.Personnel"}) as IDataServiceCollection;
            if(customLabelCollection != null && customLabelCollection.Count > 0)
            {
                int intCount = 0;
                int intLabelCounter = 1;
                foreach (DataGridViewRow row in dgvPersonnelFields.Rows)
                {
                    // The key is the row's type text plus its 1-based grid position; for example,
                    // the third row gives the type text followed by "3". The counter advances for
                    // every row, matched or not, so each key stays tied to its position.
                    string strPersonLabel = row.Cells[1].Value.ToString()+intLabelCounter.ToString();
                    // If several labels share the key, the first one in the collection wins, and
                    // GetTranslatedLabel supplies the text shown. A blank result leaves the row
                    // unchanged.
                    string strTranslatedLabel = customLabelCollection.Cast<CustomerLabels>().Where(custLabel => custLabel?.Name == strPersonLabel).Select(customerLabel => customerLabel.GetTranslatedLabel()).FirstOrDefault();
                    intLabelCounter += 1;
                    if (!string.IsNullOrWhiteSpace(strTranslatedLabel))
                    {
                        // Tag must be set before the cell is overwritten, or the resource name
                        // would be lost.
                        row.Tag = row.Cells[0].Value;
                        row.Cells[0].Value = strTranslatedLabel;
                        intCount++;
                        // Stops scanning once the number of relabelled rows reaches the number of
                        // labels. For example, with three labels the loop ends right after the
                        // third match.
                        if (intCount >= customLabelCollection.Count)
                        {
                            break;
                        }
                    }
                }
            }

            // This runs after relabelling, so a relabelled row is matched by the field name its
            // Tag keeps, as dbFieldName gives it to the caller.
            foreach (string row in customField1)
            {
                // Every row whose name matches is hidden, not only the first; names that match no
                // row are ignored.
                for (int rowNumber = 0; rowNumber < dgvPersonnelFields.Rows.Count; rowNumber++)
                {
                    // Hiding a row keeps it in Rows, so the row positions used for the label keys
                    // above are not shifted.
                    if ((dgvPersonnelFields.Rows[rowNumber].Tag ?? dgvPersonnelFields.Rows[rowNumber].Cells[0].Value).ToString() == row)
                    {
                        dgvPersonnelFields.Rows[rowNumber].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Checks Only Digits Are Passed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DalroMexPersonnelFieldSelectionForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key that is neither a control character nor a digit is marked handled, so it
            // goes no further. Backspace and other control keys still pass.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Dispose for Designer
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this null check is what keeps the
            // call from throwing. Designer components are released only on an explicit Dispose,
            // while the base call runs either way.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.dgvPersonnelFields = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPersonnelFields)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPersonnelFields
            // 
            this.dgvPersonnelFields.AllowUserToAddRows = false;
            this.dgvPersonnelFields.AllowUserToDeleteRows = false;
            this.dgvPersonnelFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPersonnelFields.Location = new System.Drawing.Point(0, 0);
            this.dgvPersonnelFields.MultiSelect = false;
            this.dgvPersonnelFields.Name = "dgvPersonnelFields";
            this.dgvPersonnelFields.ReadOnly = true;
            this.dgvPersonnelFields.RowHeadersWidth = 51;
            this.dgvPersonnelFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPersonnelFields.Size = new System.Drawing.Size(472, 439);
            this.dgvPersonnelFields.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(295, 445);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(386, 445);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = Properties.Resources.FieldSelectionFormButtonCANCEL;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // DalroMexPersonnelFieldSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 480);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvPersonnelFields);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DalroMexPersonnelFieldSelectionForm";
            this.helpProvider1.SetShowHelp(this, false);
            this.Text = "PersonnelFieldSelectionForm";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DalroMexPersonnelFieldSelectionForm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPersonnelFields)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
