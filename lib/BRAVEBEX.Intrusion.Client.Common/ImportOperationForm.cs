/*
 * Dialog that lists all saved export templates and works in one of two modes. Import sends the
 * single selected template to the chosen panels as an ImportEventArgs notification; Delete removes
 * every selected template. The list fills when the form loads, and the radio buttons switch it
 * between single and multiple selection. A no-op callback for ImportEventArgs on the panel's
 * object key is registered at construction and unregistered when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Intrusion.Client.Common
{
    /// <summary>
    /// Imports a saved panel template (an Itv2ExportObject) into the selected panels, or deletes
    /// saved templates. Import sends ImportEventArgs (the panel ids and the template id) through the
    /// client interface engine's Notify, with the source panel as the target.
    /// </summary>
    public class ImportOperationForm : Form
    {
        private readonly List<int> panelObjectIds;
        private readonly DataServiceObject panel;
        /// <summary>
        /// Import starts checked, which matches the ListBox default of single selection.
        /// </summary>
        private readonly RadioButton importRadioButton = new RadioButton { Name = "importRadioButton", Text = "Import", Checked = true, AutoSize = true };
        private readonly RadioButton deleteRadioButton = new RadioButton { Name = "deleteRadioButton", Text = "Delete", AutoSize = true };
        private readonly ListBox listBoxImport = new ListBox { Name = "listBoxImport", DisplayMember = "Name", Height = 160, Dock = DockStyle.Fill };
        private readonly Button buttonOk = new Button { Name = "buttonOk", Text = "OK" };
        private readonly Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };

        public ImportOperationForm(List<int> panelObjectIds, DataServiceObject panel)
        {
            this.panelObjectIds = panelObjectIds;
            this.panel = panel;
            Text = "Import";
            ClientSize = new Size(320, 240);
            var options = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 28 };
            options.Controls.Add(importRadioButton);
            options.Controls.Add(deleteRadioButton);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOk);
            Controls.Add(listBoxImport);
            Controls.Add(options);
            Controls.Add(buttons);
            CancelButton = buttonCancel;
            // Only the Import button's change is handled, but checking either button flips
            // Import's Checked state, so the selection mode always follows the pair.
            importRadioButton.CheckedChanged += (s, e) => listBoxImport.SelectionMode = importRadioButton.Checked ? SelectionMode.One : SelectionMode.MultiExtended;
            buttonOk.Click += (s, e) => ButtonOkClick();
            Load += (s, e) => LoadTemplates();
            // The callback does nothing itself; it is registered here and removed in FormClosing,
            // so it stays registered only while the form is alive.
            ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(ImportEventArgs), panel.ObjectKey, DoNothing);
            FormClosing += (s, e) => ClientServerConnection.Instance.UnregisterClientCallback(typeof(ImportEventArgs), DoNothing);
        }

        /// <summary>The saved templates listed.</summary>
        public ListBox TemplateList { get { return listBoxImport; } }

        private void DoNothing(object sender, EventArgs e)
        {
        }

        private void LoadTemplates()
        {
            // Null filter and sort arguments request every export object. A result that is not a
            // sequence of service objects leaves the list empty.
            var templates = ClientServerConnection.Instance.FindCollection(typeof(Itv2ExportObject), null, null) as IEnumerable<DataServiceObject>;
            listBoxImport.Items.Clear();
            if (templates != null)
                foreach (var t in templates.OfType<Itv2ExportObject>()) listBoxImport.Items.Add(t);
        }

        /// <summary>Runs the chosen operation on the selected templates (as the OK button does).</summary>
        public void ButtonOkClick()
        {
            // In Delete mode, this only checks that at least one item is selected.
            if (listBoxImport.SelectedItem == null)
            {
                MessageBox.Show("Select a template.", Text);
                return;
            }
            if (importRadioButton.Checked)
            {
                var template = (Itv2ExportObject)listBoxImport.SelectedItem;
                // Carries the target panel ids and the template's ObjectID, not its exported data.
                var importData = new ImportEventArgs(panelObjectIds, template.ObjectID);
                // The notification goes through the client interface engine's Notify service, with
                // the source panel as its first argument.
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, importData, true });
            }
            else
            {
                // ToList takes a snapshot of the selection before the first delete.
                foreach (var template in listBoxImport.SelectedItems.OfType<Itv2ExportObject>().ToList())
                    ClientServerConnection.Instance.DeleteObject(template.ObjectKey);
            }
            // The form closes after either operation, without waiting for any result.
            Close();
        }
    }
}
