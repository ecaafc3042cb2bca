/*
 * A modal dialog that lists personnel fields in a two-column grid and lets the user pick one row.
 * Column 0 holds the caption shown to the user and column 1 holds the field key. A caller
 * constructs the form, calls FillGrid with the keys to hide, then shows it. FillGrid adds fixed
 * rows and swaps their captions for server-side custom labels, then appends user-defined fields
 * and hides the excluded keys. After closing, DialogResult OK means displayName and dbFieldName
 * hold the chosen row's caption and key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public class PersonnelFieldsPicker : Form
    {
        private System.ComponentModel.IContainer components;
        private DataGridView dgvPersonnelFields;
        private HelpProvider helpProvider1;
        private Button btnOK;
        private Button btnCancel;

        public PersonnelFieldsPicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty until OK is clicked with a row selected, then holds the chosen row's key from
        /// column 1.
        /// </summary>
        public string dbFieldName = string.Empty;
        /// <summary>
        /// Starts as the field name passed to the second constructor and is overwritten with the
        /// chosen caption on OK.
        /// </summary>
        public string displayName = string.Empty;
        public string systemvariableStringValue1;
        public string systemvariableStringValue2;
        // <summary>
        // Initializes a new instance of the <see cref=”PersonnelFieldsPicker”/> class.
        // </summary>
        // <param name=”fieldname”>The fieldname.</param>
        public PersonnelFieldsPicker(string fieldname,string systemvariableStringValue)
        {
            InitializeComponent();
            displayName = fieldname;
            systemvariableStringValue1 = systemvariableStringValue;
            // Presets Cancel so that clicking OK with no selected row, which leaves the result
            // untouched, still reads as a cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        // <summary>
        // Fills the grid. Adds all personnalfields
        // </summary>
        // <param name=”customField1”>The custom field1.</param>
        // <param name=”isSpecialField”>if set to <c>true</c> [is special field].</param>
        public void FillGrid(List<string> customField1, bool isSpecialField = false)
        {
            // Clearing first keeps repeated FillGrid calls from stacking duplicate rows; the two
            // columns are created here, not in the designer code.
            dgvPersonnelFields.Rows.Clear();
            dgvPersonnelFields.ColumnCount = 2;
            dgvPersonnelFields.Columns[0].Name = "PersonnelFields";
            dgvPersonnelFields.Columns[1].Name = "FieldType";
            dgvPersonnelFields.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvPersonnelFields.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvPersonnelFields.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Special fields go first, with caption and key both set to the same literal.
            if (isSpecialField)
            {
                dgvPersonnelFields.Rows.Add(new object[] { "PersonnelType", "PersonnelType" });
                dgvPersonnelFields.Rows.Add(new object[] { "Partition", "Partition" });
            }
            // Fixed rows Text1 to Text25 and Int1 to Int9 take their default captions from
            // resources, while their keys are literal strings used below for label matching and
            // hiding.
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text1, "Text1" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text2, "Text2" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text3, "Text3" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text4, "Text4" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text5, "Text5" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text6, "Text6" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text7, "Text7" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text8, "Text8" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text9, "Text9" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text10, "Text10" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text11, "Text11" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text12, "Text12" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text13, "Text13" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text14, "Text14" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text15, "Text15" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text16, "Text16" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text17, "Text17" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text18, "Text18" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text19, "Text19" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text20, "Text20" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text21, "Text21" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text22, "Text22" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text23, "Text23" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text24, "Text24" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Text25, "Text25" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int1, "Int1" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int2, "Int2" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int3, "Int3" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int4, "Int4" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int5, "Int5" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int6, "Int6" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int7, "Int7" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int8, "Int8" });
            dgvPersonnelFields.Rows.Add(new object[] { Properties.Resources.Int9, "Int9" });
            // Loads the custom labels owned by the Personnel type; the `as` cast yields null if
            // the result is not an IDataServiceCollection, and the relabelling step is then
            // skipped.
            var customLabels = ClientServerConnection.Instance.FindCollection(typeof(CustomerLabels), "OwnerClassType = ?", "LanneDex.NextGen.Common.SecurityObjects.Personnel") as IDataServiceCollection;
            if (customLabels != null && customLabels.Count > 0)
            {
                // Counts relabelled rows so the scan can stop once every label has been used. With
                // three labels for Partition, Text1 and Int2, the loop stops at the Int2 row.
                int index = 0;
                foreach (DataGridViewRow dgvRow in dgvPersonnelFields.Rows)
                {
                    // Takes the translated text of the first label whose Name equals the row key.
                    // A null or empty translation leaves the resource caption in place and is not
                    // counted.
                    string customLabelName = customLabels.Cast<CustomerLabels>().Where(custLabel => custLabel?.Name == dgvRow.Cells[1].Value.ToString()).
                        Select(customerLabel => customerLabel.GetTranslatedLabel()).FirstOrDefault();
                    if (!string.IsNullOrEmpty(customLabelName))
                    {
                        dgvRow.Cells[0].Value = customLabelName;
                        index++;
                        if (index >= customLabels.Count) break;
                    }
                }
            }
            // Runs after relabelling, so custom labels never apply to these rows. Only
            // user-defined Personnel fields whose UserSelectableParam is None are listed.
            var userDefinedfields = DataTypeService.Instance.GetTypeDescription(typeof(Personnel).FullName)
                .Where(field => field.IsUdf&&field.UserSelectable.UserSelectableParam==LanneDex.CrossFire.Common.Shared.UserSelectableParams.None);
            foreach (var fieldDescriptor in userDefinedfields)
            {
                // The source column becomes the row key, so dbFieldName returns a column name for
                // these rows; fields without one are skipped.
                var sourceColumn = fieldDescriptor.PersistentProperty.SourceColumn;
                if (sourceColumn != null)
                    dgvPersonnelFields.Rows.Add(new object[] { fieldDescriptor.FieldCaption,sourceColumn});
            }
            // Hides rather than removes matching rows, so the row collection keeps them. The
            // comparison is exact and case-sensitive, and every row whose key matches is hidden.
            foreach (var str in customField1)
            {
                for (int i = 0; i < dgvPersonnelFields.Rows.Count; i++)
                {
                    if (dgvPersonnelFields.Rows[i].Cells[1].Value.ToString() == str)
                        dgvPersonnelFields.Rows[i].Visible = false;
                }
            }
        }

        // <summary>
        // Handles the Click event of the btnOK control.   
        // </summary>
        // <param name=”sender”>The source of the event.</param>
        // <param name=”e”>The <see cref=”System.EventArgs”/> instance containing the event data.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The grid disallows multi-select, so the first selected row found is the only one; if
            // none is selected, the form closes without setting OK.
            for (int index = 0; index < dgvPersonnelFields.Rows.Count; index++)
            {
                if (dgvPersonnelFields.Rows[index].Selected)
                {
                    displayName = dgvPersonnelFields.Rows[index].Cells[0].Value.ToString();
                    dbFieldName = dgvPersonnelFields.Rows[index].Cells[1].Value.ToString();
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;
                }
            }
            this.Close();
        }

        // <summary>
        // Handles the Click event of the btnCancel control.
        // </summary>
        // <param name=”sender”>The source of the event.</param>
        // <param name=”e”>The <see cref=”System.EventArgs”/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Sets Cancel explicitly, which also covers the parameterless constructor, where no
            // result is preset.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Disposes the designer component container, which is created only if the designer code
        /// adds components to it.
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
        /// Positions, sizes and texts come from the form's resource file through ApplyResources.
        /// The grid is read-only, allows no user row add or delete, and selects one full row at a
        /// time. The help provider reads its ShowHelp flag from the same resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonnelFieldsPicker));
            this.helpProvider1 = new HelpProvider();
            this.dgvPersonnelFields = new DataGridView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPersonnelFields)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPersonnelFields
            // 
            this.dgvPersonnelFields.AllowUserToAddRows = false;
            this.dgvPersonnelFields.AllowUserToDeleteRows = false;
            this.dgvPersonnelFields.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dgvPersonnelFields, "dgvPersonnelFields");
            this.dgvPersonnelFields.MultiSelect = false;
            this.dgvPersonnelFields.Name = "dgvPersonnelFields";
            this.dgvPersonnelFields.ReadOnly = true;
            this.dgvPersonnelFields.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // PersonnelFieldsPicker
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvPersonnelFields);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PersonnelFieldsPicker";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.dgvPersonnelFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
