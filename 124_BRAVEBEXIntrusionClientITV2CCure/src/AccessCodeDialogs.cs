/*
 * Three WinForms dialogs collect a code or a login for the commands that open them. AccessCodeForm
 * and LoginForm only gather text, which the caller reads after the dialog closes.
 * PanelAccessCodeForm acts on its own: on OK it builds an arm or disarm request for each panel id
 * it was given and sends it through ClientServerConnection. The two access-code dialogs refuse an
 * empty code with a message box and stay open. In all three dialogs the Cancel button is the
 * form's CancelButton, so Esc cancels too.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;

    // The partition silence-troubles/system-test, global arm/disarm and firmware-download commands open
    // these dialogs. Their WPF twins are 127's PanelAccessCodeForm and 128's AccessCodeForm.

    /// <summary>Asks for an access code; OK with an empty code is refused.</summary>
    public class AccessCodeForm : Form
    {
        /// <summary>
        /// UseSystemPasswordChar masks the typed code, and Text still returns the real characters.
        /// </summary>
        private readonly TextBox textBoxAccessCode = new TextBox { Name = "textBoxAccessCode", UseSystemPasswordChar = true, Width = 160 };

        public AccessCodeForm()
        {
            Text = Resources.Itv2LabelAccessCodeText;
            ClientSize = new Size(300, 80);
            var fields = new FlowLayoutPanel { Dock = DockStyle.Fill };
            fields.Controls.Add(new Label { Text = Resources.Itv2LabelAccessCodeText, AutoSize = true });
            fields.Controls.Add(textBoxAccessCode);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Name = "buttonCancel", Text = Resources.Itv2CancelButtonText, DialogResult = DialogResult.Cancel };
            var ok = new Button { Name = "buttonOk", Text = Resources.Itv2OKButtonText };
            // The OK button carries no DialogResult, so a click does not close the form by itself.
            // ButtonOkClick sets OK only after the check passes, which keeps the dialog open when
            // the code is empty.
            ok.Click += (s, e) => ButtonOkClick();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(fields);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>The access code entered (set when OK is accepted).</summary>
        public string accesscode { get; private set; }

        /// <summary>
        /// A null or empty code shows the error message and returns, leaving the dialog open and
        /// accesscode unchanged.
        /// </summary>
        private void ButtonOkClick()
        {
            if (string.IsNullOrEmpty(textBoxAccessCode.Text))
            {
                MessageBox.Show(Resources.PartitionAccessCodeErrorText, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // This is the only place accesscode is set, so after a cancel it keeps its earlier
            // value (null on a new form).
            accesscode = textBoxAccessCode.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>Asks for the access code of a global arm or disarm, then sends it for each selected
    /// panel: PartitionArmEventArgs (away or stay) or PartitionDisarmEventArgs for partition 0 (the
    /// whole panel), through the client interface engine's Notify with the panel as the target.</summary>
    public class PanelAccessCodeForm : Form
    {
        /// <summary>
        /// The value decides which EventArgs ButtonOkClick builds. None (0) builds none, so nothing
        /// is sent, yet the dialog still closes with OK.
        /// </summary>
        public enum GlobalArmActions
        {
            None = 0,
            StayArm = 1,
            AwayArm = 2,
            Disarm = 3
        }

        /// <summary>
        /// The caller's list is kept, not copied, and is only read when OK is pressed.
        /// </summary>
        private readonly List<int> panelIds;
        private readonly GlobalArmActions action;
        private readonly TextBox textBoxAccessCode = new TextBox { Name = "textBoxAccessCode", UseSystemPasswordChar = true, Width = 160 };

        public PanelAccessCodeForm(List<int> panelIds, GlobalArmActions action)
        {
            this.panelIds = panelIds;
            this.action = action;
            Text = Resources.Itv2LabelAccessCodeText;
            ClientSize = new Size(300, 80);
            var fields = new FlowLayoutPanel { Dock = DockStyle.Fill };
            fields.Controls.Add(new Label { Text = Resources.Itv2LabelAccessCodeText, AutoSize = true });
            fields.Controls.Add(textBoxAccessCode);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Name = "buttonCancel", Text = Resources.Itv2CancelButtonText, DialogResult = DialogResult.Cancel };
            var ok = new Button { Name = "buttonOk", Text = Resources.Itv2OKButtonText };
            ok.Click += (s, e) => ButtonOkClick();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(fields);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>Sends the command for each panel (as the OK button does); an empty code is refused.</summary>
        public void ButtonOkClick()
        {
            if (string.IsNullOrEmpty(textBoxAccessCode.Text))
            {
                MessageBox.Show(Resources.PartitionAccessCodeErrorText, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Each id is looked up as an Itv2CCurePanel, and ids with no such object are skipped
            // without a message. For example, ids {3, 7} with StayArm where only 3 resolves give a
            // single Notify, for panel 3.
            foreach (int panelId in panelIds)
            {
                var panel = ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), panelId) as Itv2CCurePanel;
                if (panel == null)
                {
                    continue;
                }

                // args stays null for None, and the check below then skips the send for every
                // panel.
                EventArgs args = null;
                if (action == GlobalArmActions.AwayArm)
                {
                    // Partition 0 targets the whole panel. The first argument is passed as null,
                    // and the typed code goes in as entered.
                    args = new PartitionArmEventArgs(null, panelId, 0, textBoxAccessCode.Text, PartitionArmedStateEnum.AwayArm);
                }
                else if (action == GlobalArmActions.StayArm)
                {
                    args = new PartitionArmEventArgs(null, panelId, 0, textBoxAccessCode.Text, PartitionArmedStateEnum.StayArm);
                }
                else if (action == GlobalArmActions.Disarm)
                {
                    args = new PartitionDisarmEventArgs(null, panelId, 0, textBoxAccessCode.Text);
                }

                if (args != null)
                {
                    // The engine is reached by its interface's full type name, and Notify gets the
                    // panel, the args and true. The call's result is not checked.
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, args, true });
                }
            }

            // OK is returned after the loop, whether or not any panel was found or sent a command.
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>Asks for the user name and password the firmware download request carries.</summary>
    public class LoginForm : Form
    {
        private readonly TextBox textBoxUserName = new TextBox { Name = "textBoxUserName", Width = 160 };
        private readonly TextBox textBoxPassword = new TextBox { Name = "textBoxPassword", UseSystemPasswordChar = true, Width = 160 };

        public LoginForm()
        {
            ClientSize = new Size(300, 110);
            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            fields.Controls.Add(new Label { Text = Resources.UserName, AutoSize = true }, 0, 0);
            fields.Controls.Add(textBoxUserName, 1, 0);
            fields.Controls.Add(new Label { Text = "Password", AutoSize = true }, 0, 1);
            fields.Controls.Add(textBoxPassword, 1, 1);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Name = "buttonCancel", Text = Resources.Itv2CancelButtonText, DialogResult = DialogResult.Cancel };
            // Unlike the access-code dialogs, this OK button carries DialogResult.OK and is the
            // AcceptButton. Enter or a click therefore closes the form with no check, and empty
            // user names or passwords pass through.
            var ok = new Button { Name = "buttonOk", Text = Resources.Itv2OKButtonText, DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(fields);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Both properties read the text boxes live, so the caller gets whatever the fields hold
        /// when it reads them.
        /// </summary>
        public string UserName { get { return textBoxUserName.Text; } }

        public string Password { get { return textBoxPassword.Text; } }
    }
}
