// Stand-in for the third-party WinForms control iptb.IPTextBox (an IP-address entry box). Plain text box:
// the editor reads and writes the dotted address through Text; ToolTipText is kept as given.
using System.Windows.Forms;

namespace iptb
{
    /// <summary>An IP-address entry box (text box holding the dotted address).</summary>
    public class IPTextBox : TextBox
    {
        /// <summary>The tooltip text shown over the box.</summary>
        public string ToolTipText { get; set; }
    }
}
