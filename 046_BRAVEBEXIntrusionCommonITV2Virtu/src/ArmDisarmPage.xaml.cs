/*
 * Code-behind for a WPF page whose constructor only runs InitializeComponent, which builds the
 * element tree declared in the page's XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;


namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPad
{
    /// <summary>
    /// Interaction logic for ArmDisarmPage.xaml
    /// </summary>
    public partial class ArmDisarmPage
    {

        public ArmDisarmPage()
        {
            InitializeComponent();
        }
    }
}
