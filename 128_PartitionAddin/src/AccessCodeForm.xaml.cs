/*
 * Collects an access code in a window: pressing OK with an empty box shows an error message and
 * leaves the window open, while OK with a code copies it into password, sets okClicked and closes.
 */
using System.Windows;
using System.Windows.Controls;

using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;

namespace PartitionAddin
{
    /// <summary>
    /// Interaction logic for AccessCodeForm.xaml
    /// </summary>
    public partial class AccessCodeForm : Window
    {
        /// <summary>
        /// Stays false if the window closes by Cancel or in any way other than a successful OK, and
        /// password then keeps its empty default.
        /// </summary>
        public bool okClicked = false;
        public string password = "";

        public AccessCodeForm()
        {
            InitializeComponent();
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            this.okClicked = false;
            this.Close();
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(passwordBoxAccessCode.Password))
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2SilenceTroubleAccessCodeRequired"), ManagedResources.FindResourceString("DalroMexPartitionMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                password = passwordBoxAccessCode.Password;
                this.okClicked = true;
                this.Close();
            }
        }
    }
}
