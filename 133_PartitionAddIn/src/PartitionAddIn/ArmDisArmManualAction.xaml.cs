/*
 * A WPF dialog that sends an arm or disarm request for one panel partition and then reacts to
 * server notifications to close itself, re-enable its submit button, or hand off to a code entry
 * window. The caller fills the panel and partition properties before showing it, and the radio
 * button handlers set mode, enabling the password box only for code-based modes. Submitting
 * registers four notification callbacks keyed on panelCDSO's type name and then sends a
 * PartitionArmedDisArmedEventArgs through the server's Notify service. The callbacks are
 * unregistered when the window closes.
 */
namespace PartitionAddIn
{
    using ConnectedPro.Common.DSC.Objects;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Threading;
    using System.Windows.Forms;
    using UserControl = System.Windows.Controls.UserControl;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;

    /// <summary>
    /// Interaction logic for ArmDisarmManualAction.xaml
    /// </summary>
    public partial class ArmDisarmManualAction : Window
    {
        /// <summary>
        /// Sent in the server event args and copied to the code entry form.
        /// </summary>
        public int panelID
        {
            get;
            set;
        }

        /// <summary>
        /// Only forwarded to CodeOperationForm when the server asks for a code.
        /// </summary>
        public DataServiceObject panelDSO
        {
            get;
            set;
        }
        /// <summary>
        /// Its TypeFullName scopes the callback registrations, and it is the first argument to
        /// Notify; if it is null no callbacks are registered, but the request is still sent.
        /// </summary>
        public CoreDSO panelCDSO
        {
            get;
            set;
        }
        /// <summary>
        /// Used to ignore operation results and invalid-code notices that belong to other
        /// partitions.
        /// </summary>
        public int partitionNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the last radio selection; it decides which confirmed command types close the
        /// dialog.
        /// </summary>
        public PartitionOperationMode mode
        {
            get;
            set;
        }

        public ArmDisarmManualAction()
        {
            InitializeComponent();
        }

        private void btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            // Callbacks are registered before the request goes out so that replies raised by this
            // request have a handler to reach.
            RegisterObjectKeyClientCallback();
            string pwd = passwordBox.Password;
            PartitionArmedDisArmedEventArgs disArmedEventArgs = new PartitionArmedDisArmedEventArgs(null, panelID, partitionNumber, mode, pwd);
            ServerResult result = ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panelCDSO, disArmedEventArgs, true});
            // A result carrying an exception leaves the button enabled for a retry; a null result
            // counts as success and disables it until an invalid-code notice re-enables it or the
            // dialog closes.
            if (result != null && result.Exception != null)
            {
            }
            else
            {
                btnOk.IsEnabled=false;
            }
            pwd = "";
        }

        private void rdbtn_DisarmwithCode_Checked(object sender, RoutedEventArgs e)
        {
            // Code modes enable the password box; every handler clears it first so a code typed
            // for one mode is not sent with another.
            mode = PartitionOperationMode.DisArmedWithCode;
            // Checked can fire while InitializeComponent is still running, before passwordBox has
            // been assigned, so the guard skips that case.
            if(passwordBox!=null)
            {
                passwordBox.Clear();
                passwordBox.IsEnabled = true;
            }
        }

        private void rdbtn_AwayArmed_Checked(object sender,RoutedEventArgs e)
        {
            mode = PartitionOperationMode.AwayArmed;
            if (passwordBox != null)
            {
                passwordBox.Clear();
                passwordBox.IsEnabled = false;
            }
        }

        private void rdbtn_Armed_Checked(object sender, RoutedEventArgs e)
        {
            mode = PartitionOperationMode.Armed;
            if (passwordBox != null)
            {
                passwordBox.Clear();
                passwordBox.IsEnabled = false;
            }
        }

        private void rdbtn_ArmedNoEntryDelay_Checked(object sender, RoutedEventArgs e)
        {
            mode = PartitionOperationMode.ArmedNoEntryDelay;
            if (passwordBox != null)
            {
                passwordBox.Clear();
                passwordBox.IsEnabled = false;
            }
        }

        private void rdbtn_ArmedwithCode_Checked(object sender, RoutedEventArgs e)
        {
            mode = PartitionOperationMode.ArmedWithCode;
            if (passwordBox != null)
            {
                passwordBox.Clear();
                passwordBox.IsEnabled = true;
            }
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each registration subscribes one notification type, limited to the panel object's type
        /// name, with NotificationReturn.Dispatch.
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            CoreDSO dso = panelCDSO;
            if (dso != null)
            {
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(OperationResultEventArgs), new[] { dso.TypeFullName }, OperationResultActionOccured, NotificationReturn.Dispatch);
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(CodeRequiredEventArgs), new[] { dso.TypeFullName }, CodeRequiredActionOccured, NotificationReturn.Dispatch);
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(InvalidAccesCodeEventArgs), new[] { dso.TypeFullName }, InvalidAccesCodeActionOccured, NotificationReturn.Dispatch);
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(SystemErrorEventArgs), new[] { dso.TypeFullName }, SystemErrorActionOccured, NotificationReturn.Dispatch);
            }
        }
        /// <summary>
        /// Closes only when the confirmed command matches the requested direction. Any arming mode
        /// accepts AwayArm, ArmedWithAccessCode or Armed, and DisArmedWithCode accepts
        /// DisarmWithAccessCode, Disarm or PartitionStateStatus. For example, mode
        /// ArmedNoEntryDelay with command Armed closes the dialog, while the same mode with Disarm
        /// leaves it open. A KeybusPartiton result shows a not-available message and closes
        /// whatever the mode. Results for other partitions are ignored.
        /// </summary>
        private void OperationResultActionOccured(object sender, EventArgs e)
        {
            OperationResultEventArgs result = e as OperationResultEventArgs;
            if (result != null)
            {
                if (result.PartitionNumber == partitionNumber)
                {
                    if (mode == PartitionOperationMode.AwayArmed || mode == PartitionOperationMode.Armed || mode == PartitionOperationMode.ArmedWithCode || mode == PartitionOperationMode.ArmedNoEntryDelay)
                    {
                        if (result.IT100IssuedCommandType == IT100IssuedCommandType.AwayArm || result.IT100IssuedCommandType == IT100IssuedCommandType.ArmedWithAccessCode || result.IT100IssuedCommandType == IT100IssuedCommandType.Armed)
                        {
                            CloseDialogDelegate closeForm = new CloseDialogDelegate(CloseDialogForm);
                            this.Dispatcher.Invoke(closeForm, new object[] { });
                        }
                    }
                    if (mode == PartitionOperationMode.DisArmedWithCode)
                    {
                        if (result.IT100IssuedCommandType == IT100IssuedCommandType.DisarmWithAccessCode || result.IT100IssuedCommandType == IT100IssuedCommandType.Disarm || result.IT100IssuedCommandType == IT100IssuedCommandType.PartitionStateStatus)
                        {
                            CloseDialogDelegate closeForm = new CloseDialogDelegate(CloseDialogForm);
                            this.Dispatcher.Invoke(closeForm, new object[] { });
                        }
                    }
                    if (result.IT100IssuedCommandType == IT100IssuedCommandType.KeybusPartiton)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessageFunctionNotAvailable"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                        CloseDialogDelegate closeForm = new CloseDialogDelegate(CloseDialogForm);
                        this.Dispatcher.Invoke(closeForm, new object[] { });
                    }
                }
            }
        }
        /// <summary>
        /// The code form runs on a new STA thread because WPF windows need STA. Join blocks the
        /// notifying thread until that form is closed. This handler does not check the partition
        /// number.
        /// </summary>
        private void CodeRequiredActionOccured(object sender, EventArgs e)
        {
            try
            {
                Thread thread = new Thread(DisplayFormThread);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// This runs on the separate thread, so closing this dialog is queued on its own dispatcher
        /// with BeginInvoke after the code form returns.
        /// </summary>
        private void DisplayFormThread()
        {
            try
            {
                // The code form receives the same panel and partition, so its code is sent for the
                // request this dialog started.
                CodeOperationForm form = new CodeOperationForm();
                form.panelID = panelID;
                form.panelDSO = panelDSO;
                form.panelCDSO = panelCDSO;
                form.partitionNumber = partitionNumber;
                form.ShowDialog();
                CloseDialogDelegate closeForm = new CloseDialogDelegate(CloseDialogForm);
                Dispatcher.BeginInvoke(closeForm, new object[] { });

            }
            catch (Exception ex)
            {
            }
        }

        private void ShowSendCodeDialog(Form form)
        {
        }

        /// <summary>
        /// Maps the panel error code to a resource message. A code not listed leaves error empty,
        /// so the box shows only the caption. The dialog is closed after the message is dismissed,
        /// and the partition number is not checked.
        /// </summary>
        private void SystemErrorActionOccured(object sender, EventArgs e)
        {
            try
            {
                SystemErrorEventArgs result = e as SystemErrorEventArgs;
                if (result != null)
                {
                    string error = string.Empty;
                    switch (result.ErrorCode)
                    {
                        case "017":
                            error = ManagedResources.FindResourceString("MessageKeyBusBusy");
                            break;
                        case "021":
                            error = ManagedResources.FindResourceString("MessageRequestedPartitionIsOutOfRange");
                            break;
                        case "023":
                            error = ManagedResources.FindResourceString("MessagePartitionIsNotArmed");
                            break;
                        case "024":
                            error = ManagedResources.FindResourceString("MessagePartitionIsNotReadyToArm");
                            break;
                        case "026":
                            error = ManagedResources.FindResourceString("MessageUserCodeNotRequired");
                            break;
                        case "028":
                            error = ManagedResources.FindResourceString("MessageVirtualKeypadIsDisabled");
                            break;
                        case "029":
                            error = ManagedResources.FindResourceString("MessageNotValidParameter");
                            break;
                        case "030":
                            error = ManagedResources.FindResourceString("MessageKeypadNotComeOutOfBlankMode");
                            break;
                    }
                    GuiStaticLibrary.DisplayMessageBox(error, ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                    CloseDialogDelegate closeForm = new CloseDialogDelegate(CloseDialogForm);
                    closeForm();
                    Dispatcher.Invoke(closeForm, new object[] { });
                }
            }
            catch(Exception exception)
            {

            }
        }

        /// <summary>
        /// A wrong code keeps the dialog open. The submit button is re-enabled on the UI thread so
        /// another code can be entered.
        /// </summary>
        private void InvalidAccesCodeActionOccured(object sender, EventArgs e)
        {
            InvalidAccesCodeEventArgs result = e as InvalidAccesCodeEventArgs;
            if (result != null)
            {
                if (result.PartitionNumber == partitionNumber)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("MessageInvalidAccessCode"), ManagedResources.FindResourceString("MessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                    // CloseDialogDelegate is used here only as a parameterless delegate type, to
                    // marshal EnabledButton.
                    CloseDialogDelegate enableButton = new CloseDialogDelegate(EnabledButton);
                    Dispatcher.Invoke(enableButton, new object[] { });
                }
            }
        }

        private void CloseDialogForm()
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
            }
        }
        private void EnabledButton()
        {
            btnOk.IsEnabled = true;
        }

        /// <summary>
        /// Unregistering on close stops server notifications from reaching a window that no longer
        /// exists.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UnRegisterObjectKeyClientCallback();
        }

        /// <summary>
        /// Unregistration is by event type and handler only, without the type-name filter used when
        /// registering.
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(OperationResultEventArgs), OperationResultActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(CodeRequiredEventArgs), CodeRequiredActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(InvalidAccesCodeEventArgs), InvalidAccesCodeActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(SystemErrorEventArgs), SystemErrorActionOccured);
        }
    }
}
