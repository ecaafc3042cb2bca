/*
 * Shows a message in a text box; OK closes the hosting window only when this control is directly
 * that window's content, otherwise it does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace IntrusionPanelAddin
{
    public partial class MessageForm : UserControl
    {
        public MessageForm()
        {
            InitializeComponent();
        }

        public MessageForm(string message) : this()
        {
            TxtMessages.Text = message;
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            var window = Parent as Window;
            if (window != null)
                window.Close();
        }
    }
}
