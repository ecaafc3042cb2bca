/*
 * A WPF window that collects an access code for one partition and sends it to the server as a
 * CodeSendEventArgs through the Notify service request. The caller supplies panelID,
 * partitionNumber and panelCDSO before showing it, and on load the partition number is displayed.
 * A successful request closes the window, while a failed one shows a message and keeps the window
 * open for another try.
 */
namespace PartitionAddIn
{
    using ConnectedPro.Common.DSC.Objects;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;

    /// <summary>
    /// Interaction logic for CodeOperationForm.xaml
    /// </summary>
    public partial class CodeOperationForm : Window
    {

        public int partitionNumber
        {
            get;
            set;
        }

        public int panelID
        {
            get;
            set;
        }

        public DataServiceObject panelDSO
        {
            get;
            set;
        }
        public CoreDSO panelCDSO
        {
            get;
            set;
        }

        public CodeOperationForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// This constructor does not set panelCDSO, so it must be assigned before OK is pressed.
        /// </summary>
        public CodeOperationForm(int panelID, int partitionNumber)
        {
            InitializeComponent();
            this.panelID = panelID;
            this.partitionNumber = partitionNumber;
        }

        /// <summary>
        /// The password box is cleared on each load, so no code carries over into the window.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            passwordBox.Clear();
            txtPartitionNumber.Clear();
            txtPartitionNumber.Text = partitionNumber.ToString();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            CodeSendEventArgs disArmedEventArgs = new CodeSendEventArgs(null, panelID, partitionNumber, passwordBox.Password);
            ServerResult result = ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panelCDSO, disArmedEventArgs, true });
            // A null result is treated as success and closes the window; only a result carrying an
            // exception reports failure.
            if (result != null && result.Exception != null)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessageFailed"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                Close();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
    }
}
