/*
 * Dialog that takes a template name and saves the given panel's configuration as a new export
 * object. On Create, the panel's ObjectID and its late-to-open settings go to
 * ImportExportController, and the result is serialized to XML. A newly created Itv2ExportObject
 * then holds the XML, the panel id and a timestamped name, and is persisted through the
 * client/server connection. Any failure is shown in a message box and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Intrusion.Client.Common
{
    /// <summary>
    /// Saves the panel's configuration as a named template: the panel serialized by 001's
    /// ImportExportController as XML, stored in an Itv2ExportObject for the panel.
    /// </summary>
    public class ExportOperationForm : Form
    {
        /// <summary>
        /// The panel being exported. Its ObjectID and late-to-open fields are read when Create
        /// runs, not at construction.
        /// </summary>
        private readonly DataServiceObject dsoPoint;
        private readonly TextBox txtTemplateName = new TextBox { Name = "txtTemplateName", Width = 220 };
        private readonly Button buttonCreate = new Button { Name = "buttonCreate", Text = "Create" };
        /// <summary>
        /// Setting DialogResult to Cancel makes this button close the form with no handler code.
        /// </summary>
        private readonly Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };

        public ExportOperationForm(DataServiceObject dsoPoint)
        {
            this.dsoPoint = dsoPoint;
            Text = "Export";
            ClientSize = new Size(320, 90);
            var fields = new FlowLayoutPanel { Dock = DockStyle.Fill };
            fields.Controls.Add(new Label { Text = "Template name", AutoSize = true });
            fields.Controls.Add(txtTemplateName);
            // Right-to-left flow puts Cancel, which is added first, at the far right, with Create
            // to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonCreate);
            Controls.Add(fields);
            Controls.Add(buttons);
            CancelButton = buttonCancel;
            // Create has no DialogResult, so the form closes only through the Close call after the
            // save.
            buttonCreate.Click += (s, e) => ButtonCreateClick();
        }

        /// <summary>Creates the template (as the Create button does); an empty name is refused.</summary>
        public void ButtonCreateClick()
        {
            // Only an empty string is refused; a name made of spaces passes.
            if (string.IsNullOrEmpty(txtTemplateName.Text))
            {
                MessageBox.Show("The template name cannot be empty.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                var exportController = new ImportExportController();
                // int.Parse throws on a non-numeric ObjectID, and a missing ObjectID throws on
                // ToString; both are caught below and shown to the user.
                var panel = exportController.GetSerializedObject(int.Parse(dsoPoint["ObjectID"].ToString()), GetLateToOpenControl(dsoPoint));
                var exportedData = new Itv2XmlSerializer().Serialize(panel);
                var exportObject = ClientServerConnection.Instance.CreateObject(typeof(Itv2ExportObject)) as Itv2ExportObject;
                // If CreateObject does not return an Itv2ExportObject, nothing is persisted, yet
                // the dialog still closes.
                if (exportObject != null)
                {
                    // The current local time, formatted by the current culture, is appended after
                    // an underscore, so repeated exports under the name "Lobby" stay distinct.
                    exportObject.Name = txtTemplateName.Text + "_" + DateTime.Now;
                    exportObject.ExportedData = exportedData;
                    exportObject.DeviceID = int.Parse(dsoPoint["ObjectID"].ToString());
                    ClientServerConnection.Instance.PersistObject(exportObject);
                }
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static PartitionLateToOpenControl GetLateToOpenControl(DataServiceObject panel)
        {
            // A missing field reads as 0. A present field must parse as an integer, or the export
            // stops with that error message.
            Func<string, int> value = name => panel[name] == null ? 0 : int.Parse(panel[name].ToString());
            // The control flag is 1 only when the field exists and its text converts to true (for
            // example "True"). The fourteen time values follow as hour then minute, Sunday through
            // Saturday.
            return new PartitionLateToOpenControl(
                panel["LateToOpenControl"] != null && Convert.ToBoolean(panel["LateToOpenControl"].ToString()) ? 1 : 0,
                value("LateToOpenSundayHour"), value("LateToOpenSundayMinute"),
                value("LateToOpenMondayHour"), value("LateToOpenMondayMinute"),
                value("LateToOpenTuesdayHour"), value("LateToOpenTuesdayMinute"),
                value("LateToOpenWednesdayHour"), value("LateToOpenWednesdayMinute"),
                value("LateToOpenThursdayHour"), value("LateToOpenThursdayMinute"),
                value("LateToOpenFridayHour"), value("LateToOpenFridayMinute"),
                value("LateToOpenSaturdayHour"), value("LateToOpenSaturdayMinute"));
        }
    }
}
