using System.Windows.Forms;

namespace PartitionAddIn
{
    /// <summary>
    /// Delegate used for showing the dialog
    /// </summary>
    /// <param name="form">Form.</param>
    public delegate void ShowSendCodeDialogDelegate(Form form);
}
