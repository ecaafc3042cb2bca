// Stand-in for LanneDex CrossFire client pieces the ITV2 client's personnel association (124
// Itv2AssiocationPersonnel) uses: the progress-and-errors dialog (MultipleErrorDialog), the helper that
// names a type for display (CoreUtilities) and the framework's own resource strings.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary
{
    /// <summary>A window listing errors while a long operation runs, with a progress count and
    /// OK/Cancel buttons.</summary>
    public class MultipleErrorDialog : Form
    {
        private readonly TreeView errors = new TreeView { Dock = DockStyle.Fill };
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public MultipleErrorDialog()
        {
            ClientSize = new Size(400, 260);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            Controls.Add(errors);
            Controls.Add(buttons);
            okButton.Click += (s, e) => Close();
            cancelButton.Click += (s, e) => DialogResult = DialogResult.Cancel;
        }

        public bool EnableOKButton { get { return okButton.Enabled; } set { okButton.Enabled = value; } }
        public bool EnableCancelButton { get { return cancelButton.Enabled; } set { cancelButton.Enabled = value; } }
        public string CancelButtonText { get { return cancelButton.Text; } set { cancelButton.Text = value; } }
        public bool OverLapCancelAndOKButtons { get; set; }

        /// <summary>Items done so far.</summary>
        public int ItemCount { get; set; }

        /// <summary>One more item done.</summary>
        public void Increment() { ItemCount++; }

        /// <summary>Adds an error line (under the parent node when given).</summary>
        public TreeNode AddError(string message, TreeNode parent)
        {
            var node = new TreeNode(message);
            if (parent != null) parent.Nodes.Add(node); else errors.Nodes.Add(node);
            return node;
        }

        /// <summary>The error lines added.</summary>
        public TreeNodeCollection Errors { get { return errors.Nodes; } }
    }
}

namespace LanneDex.CrossFire.Client.Core
{
    /// <summary>The client's general helpers.</summary>
    public static class CoreUtilities
    {
        /// <summary>The display name of a type (here: its short name).</summary>
        public static string GetTranslatedNameFromType(Type type) { return type == null ? string.Empty : type.Name; }
    }
}

namespace LanneDex.CrossFire.Client.ClientComponentsFramework.Properties
{
    /// <summary>The framework's own strings.</summary>
    public static class Resources
    {
        public static string Stop { get { return "Stop"; } }
    }
}
